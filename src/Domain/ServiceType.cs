/*
 * Service type entity carrying only the inherited Id and Name.
 */
namespace Melteria.Masterdata.ServiceType;

public class ServiceType : NamedEntity
{
}
