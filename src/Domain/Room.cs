/*
 * Room entity belonging to a branch, with working hours stored as JSON.
 */
using Melteria.Masterdata.Branch;

namespace Melteria.Masterdata.Room;

public class Room : NamedEntity
{
    public Guid BranchId { get; set; }

    public List<WorkingHourDto> WorkingHours { get; set; } = new();
}
