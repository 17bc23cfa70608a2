/*
 * Named cancel-reason entity carrying a single IsOrder flag.
 */
namespace Melteria.Masterdata.CancelReason;

public class CancelReason : NamedEntity
{
    public bool IsOrder { get; set; }
}
