/*
 * State entity with a name and the id of its country.
 */
namespace Melteria.Masterdata.State;

public class State : NamedEntity
{
    public Guid CountryId { get; set; }
}
