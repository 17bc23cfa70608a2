/*
 * Serves identity-type master data over HTTP, passing each call straight to the injected
 * IIdentityTypeAppService and returning its task, so every rule lives in that service. Most
 * results come wrapped in ResultDto, while export returns a stream and the default lookup returns
 * a bare Guid. The controller implements the same interface it wraps, so its signatures must track
 * that interface.
 */
using Melteria.Masterdata.BaseDto;
using Melteria.Masterdata.IdentityType;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

using Asp.Versioning;


namespace Melteria.Masterdata
{
    /// <summary>
    /// Reads require the Masterdata.IdentityType policy and each write its own Create, Update or
    /// Delete policy, on top of the authentication demanded here.
    /// </summary>
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/IdentityType")]
    [ApiVersion("1.0")]
    [Authorize]
    public class IdentityTypeController : MasterdataController, IIdentityTypeAppService
    {
        private readonly IIdentityTypeAppService _identityTypeAppService;
        public IdentityTypeController(IIdentityTypeAppService identityTypeAppService)
        {
            _identityTypeAppService = identityTypeAppService;
        }

        [HttpGet]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.IdentityType")]
        public Task<ResultDto<IdentityTypeDto>> GetAsync(Guid id)
        {
            return _identityTypeAppService.GetAsync(id);
        }

        [HttpGet]
        [Route("GetList")]
        [Authorize("Masterdata.IdentityType")]
        public Task<ResultDto<PagedResultDto<IdentityTypeDto>>> GetListAsync(IdentityTypeGetListDto input)
        {
            return _identityTypeAppService.GetListAsync(input);
        }

        [HttpGet]
        [Route("GetIdentityTypesSelectTwoList")]
        [Authorize("Masterdata.IdentityType")]
        public Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetIdentityTypesSelectTwoListAsync()
        {
            return _identityTypeAppService.GetIdentityTypesSelectTwoListAsync();
        }


        [HttpPost]
        [Authorize("Masterdata.IdentityType.Create")]
        public Task<ResultDto<IdentityTypeDto>> CreateAsync(CreateUpdateIdentityTypeDto input)
        {
            return _identityTypeAppService.CreateAsync(input);
        }

        /// <summary>
        /// The id travels in the route and the body carries the new values, so PUT
        /// api/Masterdata/IdentityType/{guid} updates that one record.
        /// </summary>
        [HttpPut]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.IdentityType.Update")]
        public Task<ResultDto<IdentityTypeDto>> UpdateAsync(Guid id, CreateUpdateIdentityTypeDto input)
        {
            return _identityTypeAppService.UpdateAsync(id, input);
        }

        [HttpDelete]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.IdentityType.Delete")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _identityTypeAppService.DeleteAsync(id);
        }

        /// <summary>
        /// Takes the same filter type as GetList, so an export can reuse the list criteria, and the
        /// stream content from the service goes back to the client as the response.
        /// </summary>
        [HttpGet]
        [Route("Export")]
        [Authorize("Masterdata.IdentityType")]
        public Task<IRemoteStreamContent> ExportAsync(IdentityTypeGetListDto input)
        {
            return _identityTypeAppService.ExportAsync(input);
        }

        /// <summary>
        /// Returns the Guid the service picks as the default, without a ResultDto wrapper.
        /// </summary>
        [HttpGet]
        [Route("GetDefaultIdentityType")]
        [Authorize("Masterdata.IdentityType")]
        public Task<Guid> GetDefaultIdentityTypeAsync()
        {
            return _identityTypeAppService.GetDefaultIdentityTypeAsync();
        }
    }
}
