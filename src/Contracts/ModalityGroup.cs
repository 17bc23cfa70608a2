/*
 * Declares the modality group lookup: one name-sorted list of groups for select boxes.
 */
namespace Melteria.Masterdata.ModalityGroup;

public interface IModalityGroupLookupAppService
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetModalityGroupsSelectTwoListAsync();
}
