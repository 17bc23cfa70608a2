/*
 * City entity with a name and a StateId link.
 */
namespace Melteria.Masterdata.City;

public class City : NamedEntity
{
    public Guid StateId { get; set; }
}
