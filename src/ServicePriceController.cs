/*
 * Publishes service-price master data over HTTP under api/Masterdata/ServicePrice by forwarding
 * each call to IServicePriceAppService. The actions cover create, update, delete, single fetch,
 * paged list and export. Each action is gated by a Masterdata.ServicePrice permission, and writes
 * use the Create, Update or Delete suffix.
 */
using Melteria.Masterdata.ServicePrice;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using Melteria.Masterdata.PagedResultToSelectTwo;

using System;
using System.Threading.Tasks;

namespace Melteria.Masterdata
{
    [Authorize]
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/ServicePrice")]

    [ApiVersion("1.0")]
    public class ServicePriceController : MasterdataController, IServicePriceAppService
    {
        /// <summary>
        /// The controller's only collaborator. No mapping or caching happens in the controller.
        /// </summary>
        private readonly IServicePriceAppService _servicePriceAppService;

        public ServicePriceController(IServicePriceAppService servicePriceAppService)
        {
            _servicePriceAppService = servicePriceAppService;
        }

        /// <summary>
        /// PUT takes the id from the route and the new values from the DTO and hands both to the
        /// service. How a missing record is reported is left to the service.
        /// </summary>
        [Authorize("Masterdata.ServicePrice.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<ServicePriceDto>> UpdateAsync(Guid id, CreateUpdateServicePriceDto input)
        {
            return _servicePriceAppService.UpdateAsync(id, input);
        }

        [Authorize("Masterdata.ServicePrice.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _servicePriceAppService.DeleteAsync(id);
        }


        [Authorize("Masterdata.ServicePrice")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<ServicePriceDto>> GetAsync(Guid id)
        {
            return _servicePriceAppService.GetAsync(id);
        }

        /// <summary>
        /// The same ServicePriceGetListDto type is passed to both GetList and Export, so a field
        /// added to it reaches both calls.
        /// </summary>
        [Authorize("Masterdata.ServicePrice")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<ServicePriceDto>>> GetListAsync(ServicePriceGetListDto input)
        {
            return _servicePriceAppService.GetListAsync(input);
        }

        [Authorize("Masterdata.ServicePrice.Create")]
        [HttpPost]
        public Task<ResultDto<ServicePriceDto>> CreateAsync(CreateUpdateServicePriceDto input)
        {
            return _servicePriceAppService.CreateAsync(input);
        }

        [Authorize("Masterdata.ServicePrice")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(ServicePriceGetListDto input)
        {
            return _servicePriceAppService.ExportAsync(input);
        }
    }
}
