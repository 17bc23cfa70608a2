/*
 * Country entity with a name and an optional code.
 */
namespace Melteria.Masterdata.Country;

public class Country : NamedEntity
{
    public string? Code { get; set; }
}
