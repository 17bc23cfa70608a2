/*
 * Named provider entity that records the id of a tenant.
 */
namespace Melteria.Masterdata.CrossTenentProvider;

public class CrossTenentProvider : NamedEntity
{
    public Guid TenantId { get; set; }
}
