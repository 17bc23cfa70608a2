/*
 * Base types for entities; the DbContext maps every concrete MasterdataEntity subclass.
 */
namespace Melteria.Masterdata;

public abstract class MasterdataEntity
{
    public Guid Id { get; set; }
}

public abstract class NamedEntity : MasterdataEntity
{
    public string Name { get; set; }
}

public interface IHasDefault
{
    bool IsDefault { get; set; }
}
