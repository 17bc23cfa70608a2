/*
 * Modality entity in a modality group, with an optional questioner file id.
 */
namespace Melteria.Masterdata.Modality;

public class Modality : NamedEntity
{
    public Guid ModalityGroupId { get; set; }

    public Guid? QuestionerFileId { get; set; }
}
