/*
 * Defines the contract and DTOs for providers kept across tenants: each record pairs a required
 * name with a tenant id, using the common CRUD members without export.
 */
namespace Melteria.Masterdata.CrossTenentProvider;

public interface ICrossTenentProviderAppService : IMasterdataCrudAppService<CrossTenentProviderDto, CrossTenentProviderGetListDto, CreateUpdateCrossTenentProviderDto>
{
}

public class CrossTenentProviderDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid TenantId { get; set; }
}

public class CrossTenentProviderGetListDto : GetListInputDto
{
}

public class CreateUpdateCrossTenentProviderDto
{
    [Required]
    public string Name { get; set; }

    public Guid TenantId { get; set; }
}
