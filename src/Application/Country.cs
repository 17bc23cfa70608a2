/*
 * CRUD over countries, plus a select list of every country wrapped in a ResultDto.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.Country;

public class CountryAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Country, CountryDto, CountryGetListDto, CreateUpdateCountryDto>(dbContext), ICountryAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList()
    {
        return Set.ToSelectTwoListAsync();
    }
}
