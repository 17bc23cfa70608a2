/*
 * Branch entity with an optional code; working hours persist as JSON text.
 */
namespace Melteria.Masterdata.Branch;

public class Branch : NamedEntity
{
    public string? Code { get; set; }

    public List<WorkingHourDto> WorkingHours { get; set; } = new();
}
