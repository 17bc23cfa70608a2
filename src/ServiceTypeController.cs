/*
 * Maps HTTP requests under api/Masterdata/ServiceType onto IServiceTypeAppService one to one,
 * adding only routing, API version 1.0 and permission checks. The controller implements the same
 * interface it wraps, so each method keeps the exact signature declared there and simply returns
 * the service's task.
 */
using Melteria.Masterdata.ServiceType;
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
    /// <summary>
    /// RemoteService groups these endpoints under the Masterdata remote service name, and
    /// ApiVersion ties the routes to version 1.0.
    /// </summary>
    [Authorize]
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/ServiceType")]

    [ApiVersion("1.0")]
    public class ServiceTypeController : MasterdataController, IServiceTypeAppService
    {
        private readonly IServiceTypeAppService _serviceTypeAppService;

        public ServiceTypeController(IServiceTypeAppService serviceTypeAppService)
        {
            _serviceTypeAppService = serviceTypeAppService;
        }

        [Authorize("Masterdata.ServiceType.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<ServiceTypeDto>> UpdateAsync(Guid id, CreateUpdateServiceTypeDto input)
        {
            return _serviceTypeAppService.UpdateAsync(id, input);
        }

        [Authorize("Masterdata.ServiceType.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _serviceTypeAppService.DeleteAsync(id);
        }


        /// <summary>
        /// GetAsync and GetList are both GET routes. The Guid constraint keeps a segment like
        /// GetList from being bound as an id.
        /// </summary>
        [Authorize("Masterdata.ServiceType")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<ServiceTypeDto>> GetAsync(Guid id)
        {
            return _serviceTypeAppService.GetAsync(id);
        }

        [Authorize("Masterdata.ServiceType")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<ServiceTypeDto>>> GetListAsync(ServiceTypeGetListDto input)
        {
            return _serviceTypeAppService.GetListAsync(input);
        }

        [Authorize("Masterdata.ServiceType")]
        [HttpGet("GetServiceTypesSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceTypesSelectTwoListAsync()
        {
            return _serviceTypeAppService.GetServiceTypesSelectTwoListAsync();
        }

        /// <summary>
        /// POST on the bare route creates a service type. No id is taken from the path, unlike
        /// Update and Delete.
        /// </summary>
        [Authorize("Masterdata.ServiceType.Create")]
        [HttpPost]
        public Task<ResultDto<ServiceTypeDto>> CreateAsync(CreateUpdateServiceTypeDto input)
        {
            return _serviceTypeAppService.CreateAsync(input);
        }

        /// <summary>
        /// Export requires only the read permission and reuses the list filter DTO, returning a
        /// stream instead of a ResultDto.
        /// </summary>
        [Authorize("Masterdata.ServiceType")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(ServiceTypeGetListDto input)
        {
            return _serviceTypeAppService.ExportAsync(input);
        }
    }
}
