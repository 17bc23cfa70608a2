/*
 * Category entity holding only the inherited Id and Name.
 */
namespace Melteria.Masterdata.Category;

public class Category : NamedEntity
{
}
