/*
 * Defines the discount reason contract on the bare CRUD base, with a select list that answers a
 * plain list instead of a result wrapper.
 */
namespace Melteria.Masterdata.DiscountReason;

public interface IDiscountReasonAppService : IMasterdataBareCrudAppService<DiscountReasonDto, DiscountReasonGetListDto, CreateUpdateDiscountReasonDto>
{
    Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync();
}

public class DiscountReasonDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class DiscountReasonGetListDto : GetListInputDto
{
}

public class CreateUpdateDiscountReasonDto
{
    [Required]
    public string Name { get; set; }
}
