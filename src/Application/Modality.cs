/*
 * Adds modality lookups to the inherited CRUD service: a name-sorted id and name list for select
 * boxes, a filter by modality group ids, and handling of the optional questionnaire file link. All
 * queries run on the inherited Set, and the only write clears that link and saves through the same
 * DbContext.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.Modality;

public class ModalityAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Modality, ModalityDto, ModalityGetListDto, CreateUpdateModalityDto>(dbContext), IModalityAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetModalitiesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }

    public Task<ResultDto<List<ModalityDto>>> GetListByModalityGroupAsync(List<Guid> modalityGroupIds)
    {
        // An empty id list matches no modality, so the result holds no items.
        return GetManyAsync(m => modalityGroupIds.Contains(m.ModalityGroupId));
    }

    public async Task<bool> RemoveQuestionerModalityAsync(Guid id)
    {
        var modality = await Set.FindAsync(id);
        // The null-conditional covers both an unknown id and a modality with no file; each returns
        // false and nothing is saved.
        if (modality?.QuestionerFileId == null)
        {
            return false;
        }

        modality.QuestionerFileId = null;
        await DbContext.SaveChangesAsync();
        return true;
    }

    public Task<List<Guid>> GetQuestionerModalityFileIdAsync(List<Guid> ModalityIds)
    {
        // Modalities without a file are filtered out first, so the Value access in the projection
        // never sees null; ids that match nothing are dropped, so the result can be shorter than
        // the input.
        return Set.Where(m => ModalityIds.Contains(m.Id) && m.QuestionerFileId != null)
            .Select(m => m.QuestionerFileId!.Value).ToListAsync();
    }
}
