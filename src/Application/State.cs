/*
 * Adds to the state CRUD service a lookup of one country's states as name-sorted id and name
 * pairs; an unknown country gives an empty list.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.State;

public class StateAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<State, StateDto, StateGetListDto, CreateUpdateStateDto>(dbContext), IStateAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId)
    {
        return Set.Where(e => e.CountryId == countryId).ToSelectTwoListAsync();
    }
}
