/*
 * Room service contract and DTOs: CRUD and export come from the shared masterdata interface, and
 * extra calls list rooms for selection, with or without branch id, fetch rooms by branch or by id,
 * and check opening on a date.
 */
using Melteria.Masterdata.Branch;

namespace Melteria.Masterdata.Room;

public interface IRoomAppService : IMasterdataCrudExportAppService<RoomDto, RoomGetListDto, CreateUpdateRoomDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRoomsSelectTwoListAsync();

    Task<ResultDto<List<RoomWithBranchDto>>> GetRoomsSelectTwoListWithBranchIdAsync();

    Task<ResultDto<List<RoomDto>>> GetBranchesRoomsAsync(List<Guid> branchIds);

    Task<ResultDto<List<RoomDto>>> GetByIdsAsync(List<Guid> ids);

    /// <summary>
    /// Keys are branch ids and values are room ids; the tests expect an empty list to count every
    /// room of that branch.
    /// </summary>
    Task<ResultDto<bool>> HasAnyOpenRoomsInBranchesAsync(Dictionary<Guid, List<Guid>> branchRooms, DateTime serviceDate);
}

public class RoomDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid BranchId { get; set; }

    public List<WorkingHourDto> WorkingHours { get; set; }
}

public class RoomWithBranchDto : SelectTwoDto<Guid>
{
    public Guid BranchId { get; set; }
}

public class RoomGetListDto : GetListInputDto
{
}

public class CreateUpdateRoomDto
{
    [Required]
    public string Name { get; set; }

    public Guid BranchId { get; set; }

    public List<WorkingHourDto> WorkingHours { get; set; } = new();
}
