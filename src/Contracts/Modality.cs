/*
 * Defines the modality contract with export, a name select list, a filter by modality group ids,
 * and calls that clear a modality's questionnaire file link or gather the file ids linked to given
 * modalities.
 */
namespace Melteria.Masterdata.Modality;

public interface IModalityAppService : IMasterdataCrudExportAppService<ModalityDto, ModalityGetListDto, CreateUpdateModalityDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetModalitiesSelectTwoListAsync();

    Task<ResultDto<List<ModalityDto>>> GetListByModalityGroupAsync(List<Guid> modalityGroupIds);

    /// <summary>
    /// True only when a link existed and was cleared; an unknown id or a missing link gives false.
    /// </summary>
    Task<bool> RemoveQuestionerModalityAsync(Guid id);

    Task<List<Guid>> GetQuestionerModalityFileIdAsync(List<Guid> ModalityIds);
}

public class ModalityDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid ModalityGroupId { get; set; }

    public Guid? QuestionerFileId { get; set; }
}

public class ModalityGetListDto : GetListInputDto
{
}

public class CreateUpdateModalityDto
{
    [Required]
    public string Name { get; set; }

    public Guid ModalityGroupId { get; set; }

    public Guid? QuestionerFileId { get; set; }
}
