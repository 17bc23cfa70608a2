/*
 * Bare CRUD over cancel reasons, plus a select list filtered by IsOrder that is unwrapped from the
 * result's Data.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.CancelReason;

public class CancelReasonAppService(MasterdataDbContext dbContext)
    : BareCrudAppService<CancelReason, CancelReasonDto, CancelReasonGetListDto, CreateUpdateCancelReasonDto>(dbContext), ICancelReasonAppService
{
    public async Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync(bool isOrder)
    {
        return (await Set.Where(e => e.IsOrder == isOrder).ToSelectTwoListAsync()).Data!;
    }
}
