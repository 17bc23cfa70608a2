/*
 * Serves state records under api/Masterdata/State by delegating each action to IStateAppService
 * and returning its task. Reads, lists, export and the country-filtered lookup need the
 * Masterdata.State permission. Create, update and delete need the matching suffixed permission.
 */
using Melteria.Masterdata.State;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

using Melteria.Masterdata.PagedResultToSelectTwo;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melteria.Masterdata
{
    [Authorize]
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/State")]

    [ApiVersion("1.0")]
    public class StateController : MasterdataController, IStateAppService
    {
        private readonly IStateAppService _stateAppService;

        /// <summary>
        /// Receives the service through dependency injection. The controller has no other
        /// dependencies.
        /// </summary>
        public StateController(IStateAppService stateAppService)
        {
            _stateAppService = stateAppService;
        }

        [Authorize("Masterdata.State.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<StateDto>> UpdateAsync(Guid id, CreateUpdateStateDto input)
        {
            return _stateAppService.UpdateAsync(id, input);
        }

        /// <summary>
        /// Returns the non-generic ResultDto, so no StateDto comes back after a delete.
        /// </summary>
        [Authorize("Masterdata.State.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _stateAppService.DeleteAsync(id);
        }


        [Authorize("Masterdata.State")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<StateDto>> GetAsync(Guid id)
        {
            return _stateAppService.GetAsync(id);
        }

        [Authorize("Masterdata.State")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<StateDto>>> GetListAsync(StateGetListDto input)
        {
            return _stateAppService.GetListAsync(input);
        }

        /// <summary>
        /// The countryId is not in the route template, so it comes from the request values rather
        /// than the path, and it is passed straight to the service.
        /// </summary>
        [Authorize("Masterdata.State")]
        [HttpGet("GetStatesSelectTwoListByCountryId")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId)
        {
            return _stateAppService.GetStatesSelectTwoListByCountryIdAsync(countryId);
        }

        [Authorize("Masterdata.State.Create")]
        [HttpPost]
        public Task<ResultDto<StateDto>> CreateAsync(CreateUpdateStateDto input)
        {
            return _stateAppService.CreateAsync(input);
        }

        /// <summary>
        /// Export takes the same StateGetListDto filter that GetList uses and answers with a stream
        /// instead of a ResultDto.
        /// </summary>
        [Authorize("Masterdata.State")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(StateGetListDto input)
        {
            return _stateAppService.ExportAsync(input);
        }
    }
}
