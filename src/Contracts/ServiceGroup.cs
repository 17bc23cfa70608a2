/*
 * Service group contract and DTOs: the shared CRUD-and-export interface plus a selection list;
 * only Name is carried, and it is required on create and update.
 */
namespace Melteria.Masterdata.ServiceGroup;

public interface IServiceGroupAppService : IMasterdataCrudExportAppService<ServiceGroupDto, ServiceGroupGetListDto, CreateUpdateServiceGroupDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceGroupsSelectTwoListAsync();
}

public class ServiceGroupDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class ServiceGroupGetListDto : GetListInputDto
{
}

public class CreateUpdateServiceGroupDto
{
    [Required]
    public string Name { get; set; }
}
