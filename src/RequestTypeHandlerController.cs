/*
 * Exposes request-type settings as versioned HTTP endpoints under
 * api/Masterdata/RequestTypeHandler and passes each call unchanged to the injected
 * IRequestTypeAppService, returning its result. The controller also implements that interface, so
 * each interface member needs a matching action here. Each action requires a
 * Masterdata.RequestsSettings permission before it delegates.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Melteria.Masterdata.RequestPortal;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melteria.Masterdata.PagedResultToSelectTwo;

namespace Melteria.Masterdata
{
    /// <summary>
    /// The class-level Authorize requires an authenticated caller for every action. The per-action
    /// policies below add a permission check on top of it, and both must pass.
    /// </summary>
    [Authorize]
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/RequestTypeHandler")]

    [ApiVersion("1.0")]
    public class RequestTypeHandlerController : MasterdataController, IRequestTypeAppService
    {
        /// <summary>
        /// Holds the application service that does all the work. The controller keeps no other
        /// state.
        /// </summary>
        private readonly IRequestTypeAppService _appService;

        public RequestTypeHandlerController(IRequestTypeAppService appService)
        {
            _appService = appService;
        }

        [Authorize("Masterdata.RequestsSettings.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<RequestTypeDto>> UpdateAsync(Guid id, CreateUpdateRequestTypeHandlerDto input)
        {
            return _appService.UpdateAsync(id, input);
        }

        /// <summary>
        /// The {id:Guid} constraint means a path segment that is not a Guid never reaches this
        /// action.
        /// </summary>
        [Authorize("Masterdata.RequestsSettings.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _appService.DeleteAsync(id);
        }


        /// <summary>
        /// The bare "Masterdata.RequestsSettings" permission gates every read and lookup here.
        /// </summary>
        [Authorize("Masterdata.RequestsSettings")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<RequestTypeDto>> GetAsync(Guid id)
        {
            return _appService.GetAsync(id);
        }

        [Authorize("Masterdata.RequestsSettings")]
        [HttpGet("GetBranchSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchSelectTwoList()
        {
            return _appService.GetBranchSelectTwoList();
        }

        /// <summary>
        /// Unlike the other actions, this lookup is synchronous and returns SelectListItem values
        /// directly, with no ResultDto wrapper around them.
        /// </summary>
        [Authorize("Masterdata.RequestsSettings")]
        [HttpGet("GetHadlerTypeSelectTwoList")]
        public List<SelectListItem> GetHadlerTypeSelectTwoList()
        {
            return _appService.GetHadlerTypeSelectTwoList();
        }

        [Authorize("Masterdata.RequestsSettings")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<RequestTypeDto>>> GetListAsync(RequestTypeGetListDto input)
        {
            return _appService.GetListAsync(input);
        }

        /// <summary>
        /// Create and Update take the same CreateUpdateRequestTypeHandlerDto. Only POST on the bare
        /// route versus PUT with an id in the path tells them apart.
        /// </summary>
        [Authorize("Masterdata.RequestsSettings.Create")]
        [HttpPost]
        public Task<ResultDto<RequestTypeDto>> CreateAsync(CreateUpdateRequestTypeHandlerDto input)
        {
            return _appService.CreateAsync(input);
        }
    }
}
