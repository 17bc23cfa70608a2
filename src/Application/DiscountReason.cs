/*
 * Bare CRUD over discount reasons, plus a select list of all of them unwrapped from the result's
 * Data.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.DiscountReason;

public class DiscountReasonAppService(MasterdataDbContext dbContext)
    : BareCrudAppService<DiscountReason, DiscountReasonDto, DiscountReasonGetListDto, CreateUpdateDiscountReasonDto>(dbContext), IDiscountReasonAppService
{
    public async Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync()
    {
        return (await Set.ToSelectTwoListAsync()).Data!;
    }
}
