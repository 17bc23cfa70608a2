/*
 * Service type contract and DTOs: shared CRUD and export plus a selection list; Name is the only
 * field and is required on input.
 */
namespace Melteria.Masterdata.ServiceType;

public interface IServiceTypeAppService : IMasterdataCrudExportAppService<ServiceTypeDto, ServiceTypeGetListDto, CreateUpdateServiceTypeDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceTypesSelectTwoListAsync();
}

public class ServiceTypeDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class ServiceTypeGetListDto : GetListInputDto
{
}

public class CreateUpdateServiceTypeDto
{
    [Required]
    public string Name { get; set; }
}
