/*
 * Offers read-only lookups of local users, their logs, and user lists for performing physicians,
 * responsible sales and request handlers, each forwarded to ILocalUserLookupAppService with its
 * task returned unchanged. Unlike the other masterdata controllers here it carries no ApiVersion
 * attribute and names no permission policy, so any authenticated caller reaches every action.
 */
using Melteria.Masterdata.BaseDto;
using Melteria.Masterdata.LocalUser;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Melteria.Masterdata
{
    /// <summary>
    /// Routes are relative to api/Masterdata/localusers, with each action supplying its own segment
    /// through its HttpGet template.
    /// </summary>
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/localusers")]
    [Authorize]
    public class LocalUserLookupController : MasterdataController, ILocalUserLookupAppService
    {
        private readonly ILocalUserLookupAppService _appService;

        public LocalUserLookupController(ILocalUserLookupAppService appService)
        {
            _appService = appService;
        }

        /// <summary>
        /// The method-level Authorize repeats the class-level one and adds no policy.
        /// </summary>
        [Authorize]
        [HttpGet("LocalUsersList")]
        public Task<PagedResultDto<LocalUserDto>> GetLocalUsersListAsync(LocalUserGetListDto input)
        {
            return _appService.GetLocalUsersListAsync(input);
        }

        [Authorize]
        [HttpGet("GetLocalUsersList")]
        public Task<PagedResultDto<LocalUserLogDto>> GetLocalUserLogListAsync(LocalUserLogGetListDto input)
        {
            return _appService.GetLocalUserLogListAsync(input);
        }

        /// <summary>
        /// The term has no placeholder in the route template, so it arrives as a query value, as in
        /// GET api/Masterdata/localusers/GetPerformingPhysicianForAutoComplete?term=smi.
        /// </summary>
        [Authorize]
        [HttpGet("GetPerformingPhysicianForAutoComplete")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPerformingPhysicianForAutoCompleteAsync(string term)
        {
            return _appService.GetPerformingPhysicianForAutoCompleteAsync(term);
        }

        [Authorize]
        [HttpGet("GetPerformingPhysicianSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPerformingPhysicianSelectTwoListAsync()
        {
            return _appService.GetPerformingPhysicianSelectTwoListAsync();
        }

        /// <summary>
        /// Returns plain user ids rather than select-list entries, still wrapped in ResultDto.
        /// </summary>
        [Authorize]
        [HttpGet("GetPerformingPhysicianUserIdList")]
        public Task<ResultDto<List<Guid>>> GetPerformingPhysicianUserIdListAsync()
        {
            return _appService.GetPerformingPhysicianUserIdListAsync();
        }

        [Authorize]
        [HttpGet("GetResponsibleSalesSelectTwoList")]

        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetResponsibleSalesSelectTwoListAsync()
        {
            return _appService.GetResponsibleSalesSelectTwoListAsync();
        }

        [Authorize]
        [HttpGet("GetRequestHandlersUsersForAutoComplete")]

        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetRequestHandlersUsersForAutoCompleteAsync(string term)
        {
            return _appService.GetRequestHandlersUsersForAutoCompleteAsync(term);
        }
    }
}
