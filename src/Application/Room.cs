/*
 * Adds room lookups to the CRUD service: name-sorted select lists with or without each room's
 * branch id, filters by branch ids or room ids, and a check whether any chosen room in given
 * branches has working hours on a date's weekday.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.Room;

public class RoomAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Room, RoomDto, RoomGetListDto, CreateUpdateRoomDto>(dbContext), IRoomAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRoomsSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public async Task<ResultDto<List<RoomWithBranchDto>>> GetRoomsSelectTwoListWithBranchIdAsync()
    {
        return ResultDto.Success(await Set.OrderBy(r => r.Name)
            .Select(r => new RoomWithBranchDto { Id = r.Id, Text = r.Name, BranchId = r.BranchId })
            .ToListAsync());
    }

    public Task<ResultDto<List<RoomDto>>> GetBranchesRoomsAsync(List<Guid> branchIds)
    {
        return GetManyAsync(r => branchIds.Contains(r.BranchId));
    }

    public Task<ResultDto<List<RoomDto>>> GetByIdsAsync(List<Guid> ids)
    {
        return GetManyAsync(r => ids.Contains(r.Id));
    }

    public async Task<ResultDto<bool>> HasAnyOpenRoomsInBranchesAsync(Dictionary<Guid, List<Guid>> branchRooms, DateTime serviceDate)
    {
        var branchIds = branchRooms.Keys.ToList();
        // Every room of the listed branches is loaded, and the per-branch room filter and hour
        // check then run in memory.
        var rooms = await Set.Where(r => branchIds.Contains(r.BranchId)).ToListAsync();
        // Each loaded room's branch is a key of the dictionary, so the lookups cannot miss; an
        // empty dictionary loads no rooms and gives false.
        return ResultDto.Success(rooms.Any(r =>
            (branchRooms[r.BranchId].Count == 0 || branchRooms[r.BranchId].Contains(r.Id)) &&
            r.WorkingHours.Any(h => h.Day == serviceDate.DayOfWeek)));
    }
}
