/*
 * Defines the request type contract, its handler kind enum and DTOs; each type names a branch, a
 * handler kind and an optional handler user id.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Melteria.Masterdata.RequestPortal;

public interface IRequestTypeAppService : IMasterdataCrudAppService<RequestTypeDto, RequestTypeGetListDto, CreateUpdateRequestTypeHandlerDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchSelectTwoList();

    List<SelectListItem> GetHadlerTypeSelectTwoList();
}

/// <summary>
/// Numbered from 1, so the default value 0 is no member; the select list sends these numbers as
/// item values.
/// </summary>
public enum RequestHandlerType
{
    Branch = 1,
    User = 2
}

public class RequestTypeDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid BranchId { get; set; }

    public RequestHandlerType HandlerType { get; set; }

    public Guid? HandlerUserId { get; set; }
}

public class RequestTypeGetListDto : GetListInputDto
{
}

public class CreateUpdateRequestTypeHandlerDto
{
    [Required]
    public string Name { get; set; }

    public Guid BranchId { get; set; }

    public RequestHandlerType HandlerType { get; set; }

    public Guid? HandlerUserId { get; set; }
}
