/*
 * Lists modality groups as name-sorted id and text pairs for select boxes, reading straight from
 * the context instead of going through a CRUD base.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Melteria.Masterdata.ModalityGroup;

public class ModalityGroupLookupAppService(MasterdataDbContext dbContext) : IModalityGroupLookupAppService, ITransientDependency
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetModalityGroupsSelectTwoListAsync()
    {
        return dbContext.Set<ModalityGroup>().ToSelectTwoListAsync();
    }
}
