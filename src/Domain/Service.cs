/*
 * Service entity with optional code, type, group, modality and parent links, preparation text and
 * additional required service ids.
 */
namespace Melteria.Masterdata.Service;

public class Service : NamedEntity
{
    public string? Code { get; set; }

    public Guid? ServiceTypeId { get; set; }

    public Guid? ServiceGroupId { get; set; }

    public Guid? ModalityId { get; set; }

    public Guid? ParentId { get; set; }

    public string? Preparation { get; set; }

    public List<Guid> AdditionalRequiredServiceIds { get; set; } = new();
}
