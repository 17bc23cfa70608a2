/*
 * Serves branches as CRUD plus three lookups: every branch, the branches listed on the signed-in
 * user's local record, and a working-hour span merged from a branch and chosen rooms.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.Branch;

public class BranchAppService(MasterdataDbContext dbContext, IHttpContextAccessor httpContextAccessor)
    : MasterdataCrudAppService<Branch, BranchDto, BranchGetListDto, CreateUpdateBranchDto>(dbContext), IBranchAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetUserBranchesSelectTwoListAsync()
    {
        // The "sub" claim holds the user id; a request without an HttpContext or that claim throws
        // here instead of returning a failure result.
        var userId = Guid.Parse(httpContextAccessor.HttpContext!.User.FindFirst("sub")!.Value);
        var user = await DbContext.Set<LocalUser.LocalUser>().FindAsync(userId);
        // An unknown user or a null BranchIds leaves no ids, so the list comes back empty.
        var branchIds = user?.BranchIds ?? [];
        return await Set.Where(b => branchIds.Contains(b.Id)).ToSelectTwoListAsync();
    }

    public Task<ResultDto<List<BranchDto>>> GetListByIdsAsync(List<Guid> ids)
    {
        return GetManyAsync(b => ids.Contains(b.Id));
    }

    public async Task<ResultDto<WorkingHoursRangeDto>> GetBranchAndRoomWorkingHoursForDayAsync(Guid branchId, List<Guid> roomIds)
    {
        var branch = await Set.FindAsync(branchId);
        if (branch == null)
        {
            return NotFound<WorkingHoursRangeDto>(branchId);
        }

        var rooms = await DbContext.Set<Room.Room>().Where(r => roomIds.Contains(r.Id)).ToListAsync();
        // The day comes from the server's local clock.
        var today = DateTime.Now.DayOfWeek;
        var hours = branch.WorkingHours.Concat(rooms.SelectMany(r => r.WorkingHours)).Where(h => h.Day == today).ToList();
        if (hours.Count == 0)
        {
            return ResultDto.Failure<WorkingHoursRangeDto>($"{branch.Name} has no working hours on {today}.");
        }

        // The span runs from the earliest start to the latest end; for example, branch 08:00–16:00
        // and room 09:00–20:00 give 08:00–20:00.
        return ResultDto.Success(new WorkingHoursRangeDto { From = hours.Min(h => h.From), To = hours.Max(h => h.To) });
    }
}
