namespace Melteria.Masterdata.CoveragePlan;

/// <summary>
/// A provider's coverage plan; providers live outside this module, so only their ids are kept.
/// </summary>
public class CoveragePlan : NamedEntity
{
    public Guid ProviderId { get; set; }

    public Guid? ProviderCategoryId { get; set; }

    public bool IsActive { get; set; }

    public List<Guid> BranchIds { get; set; } = new();

    public List<Guid> DocumentIds { get; set; } = new();
}

public class CoveragePlanLog : MasterdataEntity
{
    public Guid CoveragePlanId { get; set; }

    public string Action { get; set; }

    public string? UserName { get; set; }

    public DateTime CreationTime { get; set; }
}
