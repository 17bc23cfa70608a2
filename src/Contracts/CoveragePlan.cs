/*
 * Defines the coverage plan contract and its data shapes. It has its own member list instead of a
 * generic CRUD contract: separate create and update DTOs, an activation toggle, an action log,
 * autocomplete searches narrowed by provider or service, branch and document lookups, a
 * single-plan export and a spreadsheet upload. A plan belongs to a provider, may name a provider
 * category, and links to branches and documents only through id lists.
 */
namespace Melteria.Masterdata.CoveragePlan;

public interface ICoveragePlanAppService
{
    Task<ResultDto<CoveragePlanDto>> GetAsync(Guid id);

    Task<ResultDto<PagedResultDto<CoveragePlanDto>>> GetListAsync(CoveragePlanGetListDto input);

    Task<ResultDto<PagedResultDto<CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlanLogGetListDto input);

    Task<ResultDto<CoveragePlanDto>> CreateAsync(CreateCoveragePlanDto input);

    Task<ResultDto<CoveragePlanDto>> UpdateAsync(Guid id, UpdateCoveragePlanDto input);

    Task<ResultDto> DeleteAsync(Guid id);

    Task<ResultDto> DeleteManyAsync(List<Guid> ids);

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term);

    /// <summary>
    /// Narrowed by provider and service as well as by the typed term; the next member takes the
    /// same ids without a term.
    /// </summary>
    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteByServiceIdAsync(Guid providerId, Guid serviceId, string term);

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesByServiceIdAsync(Guid providerId, Guid serviceId);

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCoveragePlanNamesForAutoCompleteAsync(Guid providerId, string term);

    Task<ResultDto<List<CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId);

    /// <summary>
    /// The caller passes the wanted active state as a value instead of asking for a flip.
    /// </summary>
    Task<ResultDto<CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive);

    /// <summary>
    /// Answers in the shape UpdateAsync takes, so a read can be edited and sent back.
    /// </summary>
    Task<ResultDto<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id);

    /// <summary>
    /// Exports one plan by id, unlike the generic contracts, whose export takes a list filter.
    /// </summary>
    Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id);

    Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet);

    Task<ResultDto<List<CoveragePlanDocumentViewDto>>> GetDocumentsAsync(List<Guid> ids);

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCoveragePlansSelectTwoListAsync(Guid providerId);

    Task<ResultDto<PagedResultSelectDto<CoveragePlanValueObjectDto>>> GetCoveragePlanNamesByProviderCategoryIdAsync(Guid providerCategoryId);
}

public class CoveragePlanDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid ProviderId { get; set; }

    /// <summary>
    /// Nullable: a plan need not belong to a provider category.
    /// </summary>
    public Guid? ProviderCategoryId { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// Branches and documents appear here as ids only; their names come from
    /// GetCoveragePlanBranchesAsync and GetDocumentsAsync.
    /// </summary>
    public List<Guid> BranchIds { get; set; }

    public List<Guid> DocumentIds { get; set; }
}

public class CoveragePlanGetListDto : GetListInputDto
{
}

public class CreateCoveragePlanDto
{
    [Required]
    public string Name { get; set; }

    public Guid ProviderId { get; set; }

    public Guid? ProviderCategoryId { get; set; }

    /// <summary>
    /// Both id lists start empty, so a DTO built without them holds empty lists, not null.
    /// </summary>
    public List<Guid> BranchIds { get; set; } = new();

    public List<Guid> DocumentIds { get; set; } = new();
}

/// <summary>
/// Has exactly the create fields; as its own type it is what GetForUpdateAsync answers and
/// UpdateAsync takes.
/// </summary>
public class UpdateCoveragePlanDto : CreateCoveragePlanDto
{
}

public class CoveragePlanLogDto : EntityDto<Guid>
{
    public Guid CoveragePlanId { get; set; }

    public string Action { get; set; }

    public string? UserName { get; set; }

    public DateTime CreationTime { get; set; }
}

/// <summary>
/// Paging input narrowed to the log of the one plan named by CoveragePlanId.
/// </summary>
public class CoveragePlanLogGetListDto : GetListInputDto
{
    public Guid CoveragePlanId { get; set; }
}

public class CoveragePlanBranchDto
{
    public Guid BranchId { get; set; }

    public string BranchName { get; set; }
}

/// <summary>
/// Pairs a plan id with one of its files, so a list for several plans can hold several rows per
/// plan.
/// </summary>
public class CoveragePlanDocumentViewDto
{
    public Guid CoveragePlanId { get; set; }

    public Guid FileId { get; set; }

    public string FileName { get; set; }
}

/// <summary>
/// A light id, name and provider triple, used as the item of the provider category search.
/// </summary>
public class CoveragePlanValueObjectDto
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public Guid ProviderId { get; set; }
}
