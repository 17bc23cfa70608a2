/*
 * Currency entity with a name and an optional code.
 */
namespace Melteria.Masterdata.Currency;

public class Currency : NamedEntity
{
    public string? Code { get; set; }
}
