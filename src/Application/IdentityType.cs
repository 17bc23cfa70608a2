/*
 * CRUD over identity types where saving one as default clears the others. The default's id is
 * returned bare, and no failure result is produced when no entry is marked.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.IdentityType;

public class IdentityTypeAppService(MasterdataDbContext dbContext)
    : DefaultableCrudAppService<IdentityType, IdentityTypeDto, IdentityTypeGetListDto, CreateUpdateIdentityTypeDto>(dbContext), IIdentityTypeAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public Task<Guid> GetDefaultIdentityTypeAsync()
    {
        return GetDefaultIdAsync();
    }
}
