/*
 * Builds the title service on the defaultable CRUD base, adding a name-sorted id and name list and
 * a call that passes on the base's default title id.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.Title;

public class TitleAppService(MasterdataDbContext dbContext)
    : DefaultableCrudAppService<Title, TitleDto, TitleGetListDto, CreateUpdateTitleDto>(dbContext), ITitleAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public Task<Guid> GetDefaultTitleAsync()
    {
        return GetDefaultIdAsync();
    }
}
