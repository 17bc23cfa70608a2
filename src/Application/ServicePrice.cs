using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.ServicePrice;

public class ServicePriceAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<ServicePrice, ServicePriceDto, ServicePriceGetListDto, CreateUpdateServicePriceDto>(dbContext), IServicePriceAppService
{
    protected override string DefaultSorting => nameof(ServicePrice.ServiceId);

    protected override IQueryable<ServicePrice> ApplyFilter(IQueryable<ServicePrice> query, ServicePriceGetListDto input)
    {
        return string.IsNullOrWhiteSpace(input.Filter)
            ? query
            : query.Where(p => DbContext.Set<Service.Service>().Any(s => s.Id == p.ServiceId && s.Name.Contains(input.Filter)));
    }
}
