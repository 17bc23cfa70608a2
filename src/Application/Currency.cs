/*
 * CRUD over currencies, plus a select list of every currency wrapped in a ResultDto.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.Currency;

public class CurrencyAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Currency, CurrencyDto, CurrencyGetListDto, CreateUpdateCurrencyDto>(dbContext), ICurrencyAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }
}
