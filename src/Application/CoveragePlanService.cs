/*
 * Manages the link rows that put services into coverage plans. Lists are scoped to one plan and
 * filtered by service name through a subquery. DTOs get ServiceName from one batched service
 * lookup, and the bulk delete and sync-flag update run directly in the database without the change
 * tracker.
 */
using System.Linq.Expressions;
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.CoveragePlanService;

public class CoveragePlanServiceAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<CoveragePlanService, CoveragePlanServiceDto, CoveragePlanServiceGetListDto, CreateUpdateCoveragePlanServiceDto>(dbContext),
        ICoveragePlanServiceAppService
{
    /// <summary>
    /// Sorting by ServiceId replaces the base Name default used by listing, export and
    /// GetManyAsync.
    /// </summary>
    protected override string DefaultSorting => nameof(CoveragePlanService.ServiceId);

    public async Task<ResultDto> CreateManyAsync(List<CreateUpdateCoveragePlanServiceDto> input)
    {
        foreach (var item in input)
        {
            // All items are tracked first and then saved by one call, so the batch commits
            // together.
            await ApplyAsync(Set.Add(new CoveragePlanService()).Entity, item);
        }

        await DbContext.SaveChangesAsync();
        return ResultDto.Success();
    }

    public async Task<ResultDto> DeleteManyAsync(Guid coveragePlanId, Guid[] ids)
    {
        // The delete runs at once as a single DELETE statement and skips OnSavingAsync; ids
        // belonging to other plans match nothing.
        await Set.Where(s => s.CoveragePlanId == coveragePlanId && ids.Contains(s.Id)).ExecuteDeleteAsync();
        return ResultDto.Success();
    }

    public async Task<ResultDto<CoveragePlanServiceDto>> GetByServiceAndCoveragePlanIdAsync(Guid serviceId, Guid coveraegPlanId)
    {
        var planService = await Set.FirstOrDefaultAsync(s => s.ServiceId == serviceId && s.CoveragePlanId == coveraegPlanId);
        return planService == null
            ? ResultDto.Failure<CoveragePlanServiceDto>($"Service {serviceId} is not in coverage plan {coveraegPlanId}.")
            : ResultDto.Success(await MapAsync(planService));
    }

    public Task<ResultDto<CreateUpdateCoveragePlanServiceDto>> GetForUpdateAsync(Guid id)
    {
        return FindAndMapAsync<CreateUpdateCoveragePlanServiceDto>(id);
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNamesForAutoCompleteByCoveragePlanIdAsync(Guid coveragePlanId, string? term)
    {
        // This applies the same service-name LIKE test as Matches, but to the services linked to
        // the plan.
        return ServicesOf(coveragePlanId).Where(s => string.IsNullOrEmpty(term) || EF.Functions.Like(s.Name, $"%{term}%")).ToSelectTwoPageAsync();
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSelectListByCoveragePlanIdAsync(Guid coveragePlanId)
    {
        return ServicesOf(coveragePlanId).ToSelectTwoListAsync();
    }

    public Task<ResultDto<List<CoveragePlanServiceDto>>> GetAllAsync(CoveragePlanServiceGetListDto input)
    {
        return GetManyAsync(Matches(input));
    }

    public async Task<ResultDto<bool>> IsServiceExistForCoveragePlanAsync(Guid coveragePlanId, Guid serviceId)
    {
        return ResultDto.Success(await Set.AnyAsync(s => s.CoveragePlanId == coveragePlanId && s.ServiceId == serviceId));
    }

    public async Task<ResultDto> UpdateCoveragePlanSyncProperityAsync(List<Guid> ids, bool enableSync)
    {
        // This runs as one UPDATE in the database; entities already tracked by this context keep
        // their old EnableSync value.
        await Set.Where(s => ids.Contains(s.Id)).ExecuteUpdateAsync(s => s.SetProperty(x => x.EnableSync, enableSync));
        return ResultDto.Success();
    }

    protected override IQueryable<CoveragePlanService> ApplyFilter(IQueryable<CoveragePlanService> query, CoveragePlanServiceGetListDto input)
    {
        return query.Where(Matches(input));
    }

    private Expression<Func<CoveragePlanService, bool>> Matches(CoveragePlanServiceGetListDto input)
    {
        // Rows must belong to the input's plan, and a non-empty filter also requires the linked
        // service's Name to contain it.
        return s => s.CoveragePlanId == input.CoveragePlanId && (string.IsNullOrEmpty(input.Filter) ||
            DbContext.Set<Service.Service>().Any(x => x.Id == s.ServiceId && EF.Functions.Like(x.Name, $"%{input.Filter}%")));
    }

    protected override async Task<List<CoveragePlanServiceDto>> MapAsync(List<CoveragePlanService> entities)
    {
        var dtos = await base.MapAsync(entities);
        var serviceIds = entities.Select(e => e.ServiceId).ToList();
        var names = await DbContext.Set<Service.Service>().Where(s => serviceIds.Contains(s.Id)).ToDictionaryAsync(s => s.Id, s => s.Name);
        // A service with no row leaves ServiceName null. Because single-entity mapping goes
        // through this list form, GetAsync and CreateAsync also get names.
        dtos.ForEach(dto => dto.ServiceName = names.GetValueOrDefault(dto.ServiceId));
        return dtos;
    }

    private IQueryable<Service.Service> ServicesOf(Guid coveragePlanId)
    {
        // Selects the services that have at least one link row to the plan.
        return DbContext.Set<Service.Service>().Where(s => Set.Any(p => p.CoveragePlanId == coveragePlanId && p.ServiceId == s.Id));
    }
}
