/*
 * Named title entity that can be marked default via IHasDefault.
 */
namespace Melteria.Masterdata.Title;

public class Title : NamedEntity, IHasDefault
{
    public bool IsDefault { get; set; }
}
