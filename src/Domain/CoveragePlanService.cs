/*
 * Row linking a coverage plan to a service with a decimal price, a coverage percentage and a sync
 * flag.
 */
namespace Melteria.Masterdata.CoveragePlanService;

public class CoveragePlanService : MasterdataEntity
{
    public Guid CoveragePlanId { get; set; }

    public Guid ServiceId { get; set; }

    public decimal Price { get; set; }

    public decimal CoveragePercentage { get; set; }

    public bool EnableSync { get; set; }
}
