/*
 * Defines the contract for services priced within a coverage plan: each row links one plan to one
 * service with a price, a coverage percentage and a sync flag. Besides single-row CRUD it offers
 * bulk create, bulk delete within a plan, lookups by plan and service, paged and unpaged lists per
 * plan, and a bulk switch of the sync flag.
 */
namespace Melteria.Masterdata.CoveragePlanService;

public interface ICoveragePlanServiceAppService
{
    Task<ResultDto<CoveragePlanServiceDto>> CreateAsync(CreateUpdateCoveragePlanServiceDto input);

    Task<ResultDto> CreateManyAsync(List<CreateUpdateCoveragePlanServiceDto> input);

    /// <summary>
    /// The plan id travels with the row ids, so a bulk delete names one plan.
    /// </summary>
    Task<ResultDto> DeleteManyAsync(Guid coveragePlanId, Guid[] ids);

    Task<ResultDto<CoveragePlanServiceDto>> GetAsync(Guid id);

    Task<ResultDto<CoveragePlanServiceDto>> GetByServiceAndCoveragePlanIdAsync(Guid serviceId, Guid coveraegPlanId);

    Task<ResultDto<CreateUpdateCoveragePlanServiceDto>> GetForUpdateAsync(Guid id);

    Task<ResultDto<PagedResultDto<CoveragePlanServiceDto>>> GetListAsync(CoveragePlanServiceGetListDto input);

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNamesForAutoCompleteByCoveragePlanIdAsync(Guid coveragePlanId, string? term);

    Task<ResultDto<CoveragePlanServiceDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanServiceDto input);

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSelectListByCoveragePlanIdAsync(Guid coveragePlanId);

    /// <summary>
    /// Takes the same input as GetListAsync but answers a plain list instead of a page.
    /// </summary>
    Task<ResultDto<List<CoveragePlanServiceDto>>> GetAllAsync(CoveragePlanServiceGetListDto input);

    Task<ResultDto<bool>> IsServiceExistForCoveragePlanAsync(Guid coveragePlanId, Guid serviceId);

    Task<ResultDto> UpdateCoveragePlanSyncProperityAsync(List<Guid> ids, bool enableSync);
}

public class CoveragePlanServiceDto : EntityDto<Guid>
{
    public Guid CoveragePlanId { get; set; }

    public Guid ServiceId { get; set; }

    /// <summary>
    /// Nullable, unlike ServiceId, so a read may come back without the name filled.
    /// </summary>
    public string? ServiceName { get; set; }

    public decimal Price { get; set; }

    public decimal CoveragePercentage { get; set; }

    public bool EnableSync { get; set; }
}

/// <summary>
/// Paging input narrowed to the rows of the plan named by CoveragePlanId.
/// </summary>
public class CoveragePlanServiceGetListDto : GetListInputDto
{
    public Guid CoveragePlanId { get; set; }
}

/// <summary>
/// Write shape: the read fields minus the id and service name, so a client cannot send a name.
/// </summary>
public class CreateUpdateCoveragePlanServiceDto
{
    public Guid CoveragePlanId { get; set; }

    public Guid ServiceId { get; set; }

    public decimal Price { get; set; }

    public decimal CoveragePercentage { get; set; }

    public bool EnableSync { get; set; }
}
