/*
 * Service group entity carrying only the inherited Id and Name.
 */
namespace Melteria.Masterdata.ServiceGroup;

public class ServiceGroup : NamedEntity
{
}
