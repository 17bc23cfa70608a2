/*
 * CRUD over classifications, plus a select list of every classification wrapped in a ResultDto.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.Classification;

public class ClassificationAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Classification, ClassificationDto, ClassificationGetListDto, CreateUpdateClassificationDto>(dbContext), IClassificationAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetClassificationsSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }
}
