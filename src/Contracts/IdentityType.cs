/*
 * Defines the identity type contract with export, a select list and a call for the default type's
 * id; each type carries an IsDefault flag.
 */
namespace Melteria.Masterdata.IdentityType;

public interface IIdentityTypeAppService : IMasterdataCrudExportAppService<IdentityTypeDto, IdentityTypeGetListDto, CreateUpdateIdentityTypeDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync();

    /// <summary>
    /// Answers a bare id, with no result wrapper around it.
    /// </summary>
    Task<Guid> GetDefaultIdentityTypeAsync();
}

public class IdentityTypeDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public bool IsDefault { get; set; }
}

public class IdentityTypeGetListDto : GetListInputDto
{
}

public class CreateUpdateIdentityTypeDto
{
    [Required]
    public string Name { get; set; }

    public bool IsDefault { get; set; }
}
