/*
 * Named request type per branch, with a handler type and an optional handler user.
 */
namespace Melteria.Masterdata.RequestPortal;

public class RequestType : NamedEntity
{
    public Guid BranchId { get; set; }

    public RequestHandlerType HandlerType { get; set; }

    public Guid? HandlerUserId { get; set; }
}
