/*
 * Adds to the service group CRUD service a single lookup: every group as an id and name pair
 * ordered by name, for select boxes.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.ServiceGroup;

public class ServiceGroupAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<ServiceGroup, ServiceGroupDto, ServiceGroupGetListDto, CreateUpdateServiceGroupDto>(dbContext), IServiceGroupAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceGroupsSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }
}
