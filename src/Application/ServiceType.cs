/*
 * Adds to the service type CRUD service a lookup listing every type as a name-sorted id and name
 * pair for select boxes.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.ServiceType;

public class ServiceTypeAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<ServiceType, ServiceTypeDto, ServiceTypeGetListDto, CreateUpdateServiceTypeDto>(dbContext), IServiceTypeAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceTypesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }
}
