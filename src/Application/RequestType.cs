/*
 * Adds two select sources to the request type CRUD service: branches as name-sorted id and text
 * pairs, and the handler type enum as list items.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Melteria.Masterdata.RequestPortal;

public class RequestTypeAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<RequestType, RequestTypeDto, RequestTypeGetListDto, CreateUpdateRequestTypeHandlerDto>(dbContext), IRequestTypeAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchSelectTwoList()
    {
        return DbContext.Set<Branch.Branch>().ToSelectTwoListAsync();
    }

    public List<SelectListItem> GetHadlerTypeSelectTwoList()
    {
        // Text is the member name and value its number, so User becomes an item with text "User"
        // and value "2".
        return Enum.GetValues<RequestHandlerType>().Select(t => new SelectListItem(t.ToString(), ((int)t).ToString())).ToList();
    }
}
