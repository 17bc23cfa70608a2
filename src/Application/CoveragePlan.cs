/*
 * Manages coverage plans and their audit trail. Each create, update, activation change and delete
 * stages a CoveragePlanLog row that commits in the same SaveChangesAsync as the plan change.
 * Select lists and autocompletes start from ActivePlans, so inactive plans never appear there.
 * Service coverage is tested through CoveragePlanService link rows, and plans can be exported as a
 * priced service sheet or imported from plan rows.
 */
using System.Linq.Expressions;
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.CoveragePlan;

public class CoveragePlanAppService(MasterdataDbContext dbContext, IHttpContextAccessor httpContextAccessor)
    : MasterdataCrudAppService<CoveragePlan, CoveragePlanDto, CoveragePlanGetListDto, CreateCoveragePlanDto>(dbContext), ICoveragePlanAppService
{
    private IQueryable<CoveragePlan> ActivePlans => Set.Where(p => p.IsActive);

    public Task<ResultDto<CoveragePlanDto>> UpdateAsync(Guid id, UpdateCoveragePlanDto input)
    {
        // This goes through the base find, copy and save path, so OnSavingAsync writes an
        // "Updated" log.
        return base.UpdateAsync(id, input);
    }

    public override async Task<ResultDto> DeleteAsync(Guid id)
    {
        // Existence is checked first because DeleteManyAsync silently skips unknown ids; without
        // the check, a missing id would report success.
        return await Set.FindAsync(id) == null ? NotFound<CoveragePlanDto>(id) : await DeleteManyAsync([id]);
    }

    public async Task<ResultDto> DeleteManyAsync(List<Guid> ids)
    {
        // An empty list still saves and succeeds.
        foreach (var plan in await Set.Where(p => ids.Contains(p.Id)).ToListAsync())
        {
            Set.Remove(plan);
            AddLog(plan.Id, "Deleted");
        }

        await DbContext.SaveChangesAsync();
        return ResultDto.Success();
    }

    public async Task<ResultDto<PagedResultDto<CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlanLogGetListDto input)
    {
        // The query is limited to one plan's log rows, with "CreationTime desc" passed as the
        // fallback order.
        return ResultDto.Success(await DbContext.Set<CoveragePlanLog>().Where(l => l.CoveragePlanId == input.CoveragePlanId)
            .ToPagedResultAsync<CoveragePlanLog, CoveragePlanLogDto>(input, "CreationTime desc"));
    }

    public async Task<ResultDto<CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive)
    {
        var plan = await Set.FindAsync(id);
        if (plan == null)
        {
            return NotFound<CoveragePlanDto>(id);
        }

        plan.IsActive = isActive;
        // The toggle bypasses OnSavingAsync, so only this Activated or Deactivated entry is
        // logged, not an Updated one.
        AddLog(id, isActive ? "Activated" : "Deactivated");
        await DbContext.SaveChangesAsync();
        return ResultDto.Success(await MapAsync(plan));
    }

    public Task<ResultDto<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id)
    {
        return FindAndMapAsync<UpdateCoveragePlanDto>(id);
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term)
    {
        return ActivePlans.Where(NameMatches(term)).ToSelectTwoPageAsync();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteByServiceIdAsync(Guid providerId, Guid serviceId, string term)
    {
        // Both filters must hold: the plan belongs to the provider and covers the service, and its
        // name contains the term.
        return ActivePlans.Where(CoversService(providerId, serviceId)).Where(NameMatches(term)).ToSelectTwoPageAsync();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesByServiceIdAsync(Guid providerId, Guid serviceId)
    {
        return ActivePlans.Where(CoversService(providerId, serviceId)).ToSelectTwoPageAsync();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCoveragePlanNamesForAutoCompleteAsync(Guid providerId, string term)
    {
        return ActivePlans.Where(p => p.ProviderId == providerId).Where(NameMatches(term)).ToSelectTwoPageAsync();
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCoveragePlansSelectTwoListAsync(Guid providerId)
    {
        return ActivePlans.Where(p => p.ProviderId == providerId).ToSelectTwoListAsync();
    }

    public async Task<ResultDto<PagedResultSelectDto<CoveragePlanValueObjectDto>>> GetCoveragePlanNamesByProviderCategoryIdAsync(Guid providerCategoryId)
    {
        var plans = await ActivePlans.Where(p => p.ProviderCategoryId == providerCategoryId).OrderBy(p => p.Name)
            .Select(p => new CoveragePlanValueObjectDto { Id = p.Id, Name = p.Name, ProviderId = p.ProviderId })
            .ToListAsync();
        return plans.ToSelectPage();
    }

    public async Task<ResultDto<List<CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId)
    {
        var plan = await Set.FindAsync(coveragePlanId);
        if (plan == null)
        {
            return NotFound<List<CoveragePlanBranchDto>>(coveragePlanId);
        }

        // The plan's BranchIds feed the query; ids with no branch row drop out, and the rest are
        // ordered by name.
        return ResultDto.Success(await DbContext.Set<Branch.Branch>().Where(b => plan.BranchIds.Contains(b.Id)).OrderBy(b => b.Name)
            .Select(b => new CoveragePlanBranchDto { BranchId = b.Id, BranchName = b.Name })
            .ToListAsync());
    }

    public async Task<ResultDto<List<CoveragePlanDocumentViewDto>>> GetDocumentsAsync(List<Guid> ids)
    {
        var plans = await Set.Where(p => ids.Contains(p.Id)).ToListAsync();
        // All document ids are gathered first so the file names load in one query rather than one
        // query per plan.
        var fileIds = plans.SelectMany(p => p.DocumentIds).ToList();
        var fileNames = await DbContext.Set<File.File>().Where(f => fileIds.Contains(f.Id)).ToDictionaryAsync(f => f.Id, f => f.Name);
        // Ids with no File row are dropped; for example, a plan listing f1 and f2 where only f1
        // exists yields one row.
        return ResultDto.Success(plans
            .SelectMany(p => p.DocumentIds.Where(fileNames.ContainsKey)
                .Select(fileId => new CoveragePlanDocumentViewDto { CoveragePlanId = p.Id, FileId = fileId, FileName = fileNames[fileId] }))
            .ToList());
    }

    public async Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id)
    {
        // The inner join drops link rows whose service no longer exists; each row keeps the
        // service name, price and coverage percentage.
        var rows = await DbContext.Set<CoveragePlanService.CoveragePlanService>().Where(s => s.CoveragePlanId == id)
            .Join(DbContext.Set<Service.Service>(), s => s.ServiceId, service => service.Id,
                (s, service) => new { ServiceName = service.Name, s.Price, s.CoveragePercentage })
            .ToListAsync();
        return await ToExcelAsync(rows.OrderBy(r => r.ServiceName), nameof(CoveragePlan));
    }

    public Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
    {
        // Each imported row becomes a new plan through OnSavingAsync, so it is activated and gets
        // a Created log.
        return ImportAsync<CreateCoveragePlanDto>(excelSheet, row => row.Name);
    }

    protected override Task OnSavingAsync(CoveragePlan entity)
    {
        var created = DbContext.Entry(entity).State == EntityState.Added;
        // A newly added plan is forced active; on update, IsActive keeps whatever value the input
        // copied onto it.
        entity.IsActive |= created;
        AddLog(entity.Id, created ? "Created" : "Updated");
        return Task.CompletedTask;
    }

    private Expression<Func<CoveragePlan, bool>> CoversService(Guid providerId, Guid serviceId)
    {
        var planServices = DbContext.Set<CoveragePlanService.CoveragePlanService>();
        // The link set is captured inside the expression, so EF translates the Any into an SQL
        // subquery instead of loading link rows.
        return p => p.ProviderId == providerId && planServices.Any(s => s.CoveragePlanId == p.Id && s.ServiceId == serviceId);
    }

    private static Expression<Func<CoveragePlan, bool>> NameMatches(string? term)
    {
        // A null or empty term matches every plan; otherwise Name must contain the term anywhere.
        return p => string.IsNullOrEmpty(term) || EF.Functions.Like(p.Name, $"%{term}%");
    }

    private void AddLog(Guid coveragePlanId, string action)
    {
        // This only stages the log, and the caller's SaveChangesAsync writes it. UserName is null
        // outside an HTTP request, and the time is UTC.
        DbContext.Add(new CoveragePlanLog
        {
            CoveragePlanId = coveragePlanId,
            Action = action,
            UserName = httpContextAccessor.HttpContext?.User.Identity?.Name,
            CreationTime = DateTime.UtcNow
        });
    }
}
