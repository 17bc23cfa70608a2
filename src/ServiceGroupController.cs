/*
 * Routes service-group requests under api/Masterdata/ServiceGroup to IServiceGroupAppService, with
 * no logic of its own beyond attribute routing and permission checks. Every action returns the
 * service's task unchanged. Changing behaviour therefore means changing the service, while
 * changing a signature means changing the interface and this class together.
 */
using Melteria.Masterdata.ServiceGroup;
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
    [Route("api/Masterdata/ServiceGroup")]

    [ApiVersion("1.0")]
    public class ServiceGroupController : MasterdataController, IServiceGroupAppService
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so it is never swapped during the
        /// controller's lifetime.
        /// </summary>
        private readonly IServiceGroupAppService _serviceGroupAppService;

        public ServiceGroupController(IServiceGroupAppService serviceGroupAppService)
        {
            _serviceGroupAppService = serviceGroupAppService;
        }

        [Authorize("Masterdata.ServiceGroup.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<ServiceGroupDto>> UpdateAsync(Guid id, CreateUpdateServiceGroupDto input)
        {
            return _serviceGroupAppService.UpdateAsync(id, input);
        }

        /// <summary>
        /// Delete returns the non-generic ResultDto with no payload, unlike Create and Update,
        /// which return a ServiceGroupDto.
        /// </summary>
        [Authorize("Masterdata.ServiceGroup.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _serviceGroupAppService.DeleteAsync(id);
        }


        [Authorize("Masterdata.ServiceGroup")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<ServiceGroupDto>> GetAsync(Guid id)
        {
            return _serviceGroupAppService.GetAsync(id);
        }

        [Authorize("Masterdata.ServiceGroup")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<ServiceGroupDto>>> GetListAsync(ServiceGroupGetListDto input)
        {
            return _serviceGroupAppService.GetListAsync(input);
        }

        /// <summary>
        /// Feeds dropdowns. It takes no arguments and returns SelectTwoDto items keyed by Guid,
        /// wrapped in a ResultDto.
        /// </summary>
        [Authorize("Masterdata.ServiceGroup")]
        [HttpGet("GetServiceGroupsSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceGroupsSelectTwoListAsync()
        {
            return _serviceGroupAppService.GetServiceGroupsSelectTwoListAsync();
        }

        [Authorize("Masterdata.ServiceGroup.Create")]
        [HttpPost]
        public Task<ResultDto<ServiceGroupDto>> CreateAsync(CreateUpdateServiceGroupDto input)
        {
            return _serviceGroupAppService.CreateAsync(input);
        }

        /// <summary>
        /// Export is guarded by the plain read permission here, so anyone allowed to list service
        /// groups may also download the export.
        /// </summary>
        [Authorize("Masterdata.ServiceGroup")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(ServiceGroupGetListDto input)
        {
            return _serviceGroupAppService.ExportAsync(input);
        }
    }
}
