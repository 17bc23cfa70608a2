/*
 * Classification entity carrying only the inherited Id and Name.
 */
namespace Melteria.Masterdata.Classification;

public class Classification : NamedEntity
{
}
