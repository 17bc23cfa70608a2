/*
 * Discount-reason entity carrying only the inherited Id and Name.
 */
namespace Melteria.Masterdata.DiscountReason;

public class DiscountReason : NamedEntity
{
}
