/*
 * Service contract and DTOs: besides shared CRUD and export, the service offers a selection list,
 * a term search that returns a paged select result, a spreadsheet upload, a list of services with
 * no children, additional required service ids and preparation texts for several services.
 */
namespace Melteria.Masterdata.Service;

public interface IServiceServiceAppService : IMasterdataCrudExportAppService<ServiceDto, ServiceGetListDto, CreateUpdateServiceDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync();

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term);

    /// <summary>
    /// The sheet binds from an uploaded form file through the MVC layer's IRemoteStreamContent
    /// binder.
    /// </summary>
    Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet);

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceWithNoChildrenAsync();

    Task<ResultDto<List<Guid>>> GetAdditionalRequiredServicesAsync(Guid id);

    Task<ResultDto<List<ServicePreparationDto>>> GetPreparationsByServiceIdsAsync(List<Guid> serviceIds);
}

public class ServiceDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string? Code { get; set; }

    public Guid? ServiceTypeId { get; set; }

    public Guid? ServiceGroupId { get; set; }

    public Guid? ModalityId { get; set; }

    public Guid? ParentId { get; set; }

    public string? Preparation { get; set; }

    public List<Guid> AdditionalRequiredServiceIds { get; set; }
}

public class ServiceGetListDto : GetListInputDto
{
}

public class CreateUpdateServiceDto
{
    [Required]
    public string Name { get; set; }

    public string? Code { get; set; }

    public Guid? ServiceTypeId { get; set; }

    public Guid? ServiceGroupId { get; set; }

    public Guid? ModalityId { get; set; }

    public Guid? ParentId { get; set; }

    public string? Preparation { get; set; }

    /// <summary>
    /// The initializer means a request body without this field binds to an empty list, whereas
    /// ServiceDto's list has no default and stays null unless set.
    /// </summary>
    public List<Guid> AdditionalRequiredServiceIds { get; set; } = new();
}

public class ServicePreparationDto
{
    public Guid ServiceId { get; set; }

    public string ServiceName { get; set; }

    public string Preparation { get; set; }
}
