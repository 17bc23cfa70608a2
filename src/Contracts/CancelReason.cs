/*
 * Defines the cancel reason contract on the bare CRUD base, which answers plain DTOs, plus a
 * select list that takes an isOrder argument matching the flag each reason carries.
 */
namespace Melteria.Masterdata.CancelReason;

public interface ICancelReasonAppService : IMasterdataBareCrudAppService<CancelReasonDto, CancelReasonGetListDto, CreateUpdateCancelReasonDto>
{
    Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync(bool isOrder);
}

public class CancelReasonDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public bool IsOrder { get; set; }
}

public class CancelReasonGetListDto : GetListInputDto
{
}

public class CreateUpdateCancelReasonDto
{
    [Required]
    public string Name { get; set; }

    public bool IsOrder { get; set; }
}
