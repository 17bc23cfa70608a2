/*
 * Exposes service master data under api/Masterdata/Service and forwards each action unchanged to
 * IServiceServiceAppService. Besides create, update, delete, fetch, paged list and export, it
 * offers dropdown and autocomplete lookups, a file import, and queries keyed by one or several
 * service ids. Permissions are finer-grained than in the sibling controllers: export and import
 * each need their own Masterdata.Service permission.
 */
using Melteria.Masterdata.Service;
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
    [Route("api/Masterdata/Service")]

    [ApiVersion("1.0")]
    public class ServiceServiceController : MasterdataController, IServiceServiceAppService
    {
        /// <summary>
        /// The injected service that every action below delegates to.
        /// </summary>
        private readonly IServiceServiceAppService _serviceAppService;

        public ServiceServiceController(IServiceServiceAppService serviceAppService)
        {
            _serviceAppService = serviceAppService;
        }

        [Authorize("Masterdata.Service.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<ServiceDto>> UpdateAsync(Guid id, CreateUpdateServiceDto input)
        {
            return _serviceAppService.UpdateAsync(id, input);
        }

        [Authorize("Masterdata.Service.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _serviceAppService.DeleteAsync(id);
        }

        [Authorize("Masterdata.Service")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<ServiceDto>> GetAsync(Guid id)
        {
            return _serviceAppService.GetAsync(id);
        }

        [Authorize("Masterdata.Service")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<ServiceDto>>> GetListAsync(ServiceGetListDto input)
        {
            return _serviceAppService.GetListAsync(input);
        }

        [Authorize("Masterdata.Service")]
        [HttpGet("GetServicesSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServicesSelectTwoListAsync()
        {
            return _serviceAppService.GetServicesSelectTwoListAsync();
        }

        /// <summary>
        /// The term is passed through untouched. How an empty or null term is handled is decided by
        /// the service.
        /// </summary>
        [Authorize("Masterdata.Service")]
        [HttpGet("GetServicesForAutoComplete")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetServicesForAutoCompleteAsync(string term)
        {
            return _serviceAppService.GetServicesForAutoCompleteAsync(term);
        }

        [Authorize("Masterdata.Service.Create")]
        [HttpPost]
        public Task<ResultDto<ServiceDto>> CreateAsync(CreateUpdateServiceDto input)
        {
            return _serviceAppService.CreateAsync(input);
        }

        /// <summary>
        /// Export needs Masterdata.Service.Export rather than the plain read permission, so list
        /// access alone does not allow downloading.
        /// </summary>
        [Authorize("Masterdata.Service.Export")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(ServiceGetListDto input)
        {
            return _serviceAppService.ExportAsync(input);
        }

        /// <summary>
        /// The route is Import while the action is named UploadAsync. Clients post the file as
        /// IRemoteStreamContent to api/Masterdata/Service/Import and need the
        /// Masterdata.Service.Upload permission.
        /// </summary>
        [Authorize("Masterdata.Service.Upload")]
        [HttpPost("Import")]
        public Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
        {
            return _serviceAppService.UploadAsync(excelSheet);
        }

        [Authorize("Masterdata.Service")]
        [HttpGet("GetServiceWithNoChildren")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetServiceWithNoChildrenAsync()
        {
            return _serviceAppService.GetServiceWithNoChildrenAsync();
        }
        /// <summary>
        /// The route template has no {id} placeholder, so the id is not a path segment and must be
        /// supplied as a request value such as a query parameter.
        /// </summary>
        [Authorize("Masterdata.Service")]
        [HttpGet("GetAdditionalRequiredServices")]
        public Task<ResultDto<List<Guid>>> GetAdditionalRequiredServicesAsync(Guid id)
        {
            return _serviceAppService.GetAdditionalRequiredServicesAsync(id);
        }

        /// <summary>
        /// Although this action only reads data, it uses POST with [FromBody], so the list of
        /// service ids is read from the request body.
        /// </summary>
        [Authorize("Masterdata.Service")]
        [HttpPost("GetPreparationsByServiceIds")]
        public Task<ResultDto<List<ServicePreparationDto>>> GetPreparationsByServiceIdsAsync([FromBody] List<Guid> serviceIds)
        {
            return _serviceAppService.GetPreparationsByServiceIdsAsync(serviceIds);
        }
    }
}
