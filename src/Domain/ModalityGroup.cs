/*
 * Named modality group; the host seeds these from configuration when none exist.
 */
namespace Melteria.Masterdata.ModalityGroup;

public class ModalityGroup : NamedEntity
{
}
