/*
 * Named identity type that can be flagged default through IHasDefault.
 */
namespace Melteria.Masterdata.IdentityType;

public class IdentityType : NamedEntity, IHasDefault
{
    public bool IsDefault { get; set; }
}
