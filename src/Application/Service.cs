/*
 * Extends the service CRUD with select lists, a name-or-code search for autocomplete, spreadsheet
 * import keyed by row name, a list of services no other service names as parent, and lookups of
 * required extra services and preparation texts by id.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.Service;

public class ServiceServiceAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Service, ServiceDto, ServiceGetListDto, CreateUpdateServiceDto>(dbContext), IServiceServiceAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term)
    {
        // An empty term matches every service; otherwise a term such as "ab" matches any name or
        // code that contains it.
        return Set.Where(s => string.IsNullOrEmpty(term) || EF.Functions.Like(s.Name, $"%{term}%") || EF.Functions.Like(s.Code, $"%{term}%"))
            .ToSelectTwoPageAsync();
    }

    public Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
    {
        return ImportAsync<CreateUpdateServiceDto>(excelSheet, row => row.Name);
    }

    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceWithNoChildrenAsync()
    {
        // A service is left out when any other service names it as parent; the check is a subquery
        // in the database.
        return Set.Where(s => !Set.Any(child => child.ParentId == s.Id)).ToSelectTwoListAsync();
    }

    public async Task<ResultDto<List<Guid>>> GetAdditionalRequiredServicesAsync(Guid id)
    {
        var service = await Set.FindAsync(id);
        // An unknown id gives the inherited not-found result instead of an empty list.
        return service == null ? NotFound<List<Guid>>(id) : ResultDto.Success(service.AdditionalRequiredServiceIds);
    }

    public async Task<ResultDto<List<ServicePreparationDto>>> GetPreparationsByServiceIdsAsync(List<Guid> serviceIds)
    {
        // Services with a null or empty preparation are skipped, so the null-forgiving access only
        // reads text.
        return ResultDto.Success(await Set.Where(s => serviceIds.Contains(s.Id) && s.Preparation != null && s.Preparation != "")
            .Select(s => new ServicePreparationDto { ServiceId = s.Id, ServiceName = s.Name, Preparation = s.Preparation! })
            .ToListAsync());
    }
}
