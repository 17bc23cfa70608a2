/*
 * Defines the branch service contract and its data shapes: branches with weekly working hours, a
 * name select list, a list for the current user's branches, lookup by ids, and one combined branch
 * and room time range for a day.
 */
namespace Melteria.Masterdata.Branch;

public interface IBranchAppService : IMasterdataCrudExportAppService<BranchDto, BranchGetListDto, CreateUpdateBranchDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync();

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetUserBranchesSelectTwoListAsync();

    Task<ResultDto<List<BranchDto>>> GetListByIdsAsync(List<Guid> ids);

    Task<ResultDto<WorkingHoursRangeDto>> GetBranchAndRoomWorkingHoursForDayAsync(Guid branchId, List<Guid> roomIds);
}

/// <summary>
/// One weekday's span; a branch keeps a list of these.
/// </summary>
public class WorkingHourDto
{
    public DayOfWeek Day { get; set; }

    public TimeSpan From { get; set; }

    public TimeSpan To { get; set; }
}

/// <summary>
/// A bare span with no weekday, answered for the branch and rooms asked about.
/// </summary>
public class WorkingHoursRangeDto
{
    public TimeSpan From { get; set; }

    public TimeSpan To { get; set; }
}

public class BranchDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string? Code { get; set; }

    public List<WorkingHourDto> WorkingHours { get; set; }
}

public class BranchGetListDto : GetListInputDto
{
}

public class CreateUpdateBranchDto
{
    [Required]
    public string Name { get; set; }

    public string? Code { get; set; }

    /// <summary>
    /// Starts empty, so a DTO built without hours holds an empty list rather than null.
    /// </summary>
    public List<WorkingHourDto> WorkingHours { get; set; } = new();
}
