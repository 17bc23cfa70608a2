/*
 * Plain CRUD over cross-tenant providers, with filtering, Name sorting and mapping inherited
 * unchanged.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.CrossTenentProvider;

public class CrossTenentProviderAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<CrossTenentProvider, CrossTenentProviderDto, CrossTenentProviderGetListDto, CreateUpdateCrossTenentProviderDto>(dbContext), ICrossTenentProviderAppService
{
}
