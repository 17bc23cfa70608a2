/*
 * Exposes one lookup, the modality-group select list, forwarding it to
 * IModalityGroupLookupAppService and returning its task unchanged. The method-level Authorize only
 * repeats the class requirement, so any authenticated caller can fetch the list at
 * api/Masterdata/ModalityGroupLookup/GetModalitiesGroupSelectTwoList.
 */
using Melteria.Masterdata.BaseDto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.ModalityGroup;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

using Melteria.Masterdata.PagedResultToSelectTwo;
using Asp.Versioning;

namespace Melteria.Masterdata
{
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/ModalityGroupLookup")]
    [ApiVersion("1.0")]
    [Authorize]
    public class ModalityGroupLookupController : MasterdataController, IModalityGroupLookupAppService
    {
        /// <summary>
        /// Set once in the constructor and used by the single action to produce the list.
        /// </summary>
        private readonly IModalityGroupLookupAppService _modalityGroupAppService;
        public ModalityGroupLookupController(IModalityGroupLookupAppService modalitygroupAppService)
        {
            _modalityGroupAppService = modalitygroupAppService;
        }

        [HttpGet]
        [Route("GetModalitiesGroupSelectTwoList")]
        [Authorize]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetModalityGroupsSelectTwoListAsync()
        {
            return _modalityGroupAppService.GetModalityGroupsSelectTwoListAsync();
        }
    }
}
