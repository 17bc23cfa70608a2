/*
 * Exposes discount-reason master data over HTTP by forwarding each action to the injected
 * application service and returning its task unchanged, so validation, paging and persistence live
 * in that service. Because the controller also implements IDiscountReasonAppService, every change
 * to that interface needs a matching action here.
 */
using JetBrains.Annotations;
using Melteria.Masterdata.DiscountReason;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Melteria.Masterdata.BaseDto;

namespace Melteria.Masterdata
{
    /// <summary>
    /// Every action needs an authenticated caller because of the class-level Authorize, and most
    /// actions add a named policy on top. All routes hang off api/Masterdata/DiscountReason.
    /// </summary>
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/DiscountReason")]
    [ApiVersion("1.0")]
    [Authorize]
    public class DiscountReasonController : MasterdataController, IDiscountReasonAppService
    {
        private IDiscountReasonAppService _DiscountReasonAppService;
        public DiscountReasonController(IDiscountReasonAppService DiscountReasonAppService)
        {
            _DiscountReasonAppService = DiscountReasonAppService;
        }

        /// <summary>
        /// The Guid route constraint means a request such as GET api/Masterdata/DiscountReason/abc
        /// matches no action instead of reaching the service with an unusable id.
        /// </summary>
        [HttpGet]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.DiscountReason")]
        public Task<DiscountReasonDto> GetAsync(Guid id)
        {
            return _DiscountReasonAppService.GetAsync(id);
        }

        [HttpGet]
        [Route("GetList")]
        [Authorize("Masterdata.DiscountReason")]
        public Task<PagedResultDto<DiscountReasonDto>> GetListAsync(DiscountReasonGetListDto input)
        {
            return _DiscountReasonAppService.GetListAsync(input);
        }

        /// <summary>
        /// No policy is named here, so any authenticated caller can read this list.
        /// </summary>
        [HttpGet]
        [Route("GetSelectTwoListAsync")]
        public Task<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>> GetSelectTwoListAsync()
        {
            return _DiscountReasonAppService.GetSelectTwoListAsync();
        }

        [HttpPost]
        [Authorize("Masterdata.DiscountReason.Create")]
        public Task<DiscountReasonDto> CreateAsync(CreateUpdateDiscountReasonDto input)
        {
            return _DiscountReasonAppService.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.DiscountReason.Update")]
        public Task<DiscountReasonDto> UpdateAsync(Guid id, CreateUpdateDiscountReasonDto input)
        {
            return _DiscountReasonAppService.UpdateAsync(id, input);
        }

        [HttpDelete]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.DiscountReason.Delete")]
        public Task DeleteAsync(Guid id)
        {
            return _DiscountReasonAppService.DeleteAsync(id);
        }
    }
}
