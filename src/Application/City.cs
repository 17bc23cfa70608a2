/*
 * CRUD over cities, plus a select list of the cities whose StateId equals the given id.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.City;

public class CityAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<City, CityDto, CityGetListDto, CreateUpdateCityDto>(dbContext), ICityAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid countryId)
    {
        return Set.Where(e => e.StateId == countryId).ToSelectTwoListAsync();
    }
}
