/*
 * Adjusts the service price CRUD listing: the default sort is the service id, and the free-text
 * filter keeps prices whose service name contains the text.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.ServicePrice;

public class ServicePriceAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<ServicePrice, ServicePriceDto, ServicePriceGetListDto, CreateUpdateServicePriceDto>(dbContext), IServicePriceAppService
{
    protected override string DefaultSorting => nameof(ServicePrice.ServiceId);

    protected override IQueryable<ServicePrice> ApplyFilter(IQueryable<ServicePrice> query, ServicePriceGetListDto input)
    {
        // A price holds only its service id, so the name is matched through an existence subquery
        // on services; an empty filter keeps every price.
        return query.Where(p => string.IsNullOrEmpty(input.Filter) ||
            DbContext.Set<Service.Service>().Any(s => s.Id == p.ServiceId && EF.Functions.Like(s.Name, $"%{input.Filter}%")));
    }
}
