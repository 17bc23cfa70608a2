/*
 * Exposes coverage plan operations as versioned HTTP endpoints under api/Masterdata/CoveragePlan.
 * Each action forwards its arguments to the injected ICoveragePlanAppService and returns that
 * service's task unchanged. Because the controller also implements ICoveragePlanAppService, any
 * method added to the interface needs a matching action here. Access control is layered: the
 * class-level attribute demands a signed-in user, and most actions add a named
 * MasterdataPermissions policy for read, create, update, delete or upload. Results, validation and
 * error wrapping all come from the service, since no action inspects or alters what it receives.
 */
using Asp.Versioning;
using Melteria.Masterdata.CoveragePlan;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace Melteria.Masterdata
{
    /// <summary>
    /// Applies to every action, so even the lookup endpoints below that carry only a bare Authorize
    /// still reject anonymous callers.
    /// </summary>
    [Authorize]
    [ApiVersion("1.0")]

    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/CoveragePlan")]
    public class CoveragePlanController : MasterdataController, ICoveragePlanAppService
    {

        /// <summary>
        /// The only state the controller holds. It is set once in the constructor, and every action
        /// calls through it.
        /// </summary>
        private readonly ICoveragePlanAppService _coveragePlanAppService;



        public CoveragePlanController(
            ICoveragePlanAppService coveragePlanAppService
            )
        {
            _coveragePlanAppService = coveragePlanAppService;
        }

        /// <summary>
        /// The Guid route constraint means an id segment that is not a Guid does not match this
        /// route, so it never reaches the service.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet("{id:Guid}")]

        public Task<ResultDto<CoveragePlanDto>> GetAsync(Guid id)
        {
            return _coveragePlanAppService.GetAsync(id);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("GetList")]

        public Task<ResultDto<PagedResultDto<CoveragePlanDto>>> GetListAsync(CoveragePlanGetListDto input)
        {
            return _coveragePlanAppService.GetListAsync(input);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("GetCoveragePlanLogList")]

        public Task<ResultDto<PagedResultDto<CoveragePlanLogDto>>> GetCoveragePlanLogListAsync(CoveragePlanLogGetListDto input)
        {
            return _coveragePlanAppService.GetCoveragePlanLogListAsync(input);
        }

        /// <summary>
        /// Create, update and delete each need their own permission, separate from the Default
        /// permission that guards the read endpoints.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.Create)]
        [HttpPost]
        public Task<ResultDto<CoveragePlanDto>> CreateAsync(CreateCoveragePlanDto input)
        {
            return _coveragePlanAppService.CreateAsync(input);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Update)]
        [HttpPut]
        [Route("{id:Guid}")]

        public Task<ResultDto<CoveragePlanDto>> UpdateAsync(
            Guid id,
            UpdateCoveragePlanDto input
            )
        {
            return _coveragePlanAppService.UpdateAsync(id, input);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Delete)]
        [HttpDelete]
        [Route("{id:Guid}")]

        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _coveragePlanAppService.DeleteAsync(id);
        }

        /// <summary>
        /// Shares the Delete permission with the single delete. It is reached at the literal path
        /// DeleteManyAsync and passes the whole id list to the service in one call.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.Delete)]
        [HttpDelete("DeleteManyAsync")]
        public Task<ResultDto> DeleteManyAsync(List<Guid> ids)
        {
            return _coveragePlanAppService.DeleteManyAsync(ids);
        }

        /// <summary>
        /// This lookup and the next three need only an authenticated user, not the CoveragePlan
        /// Default permission, so any signed-in user can reach them.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("GetCoveragePlanNamesForAutoComplete")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteAsync(string term)
        {
            return _coveragePlanAppService.GetCoveragePlanNamesForAutoCompleteAsync(term);
        }

        [Authorize]
        [HttpGet]
        [Route("GetCoveragePlanNamesForAutoCompleteByServiceId")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesForAutoCompleteByServiceIdAsync(Guid providerId, Guid serviceId, string term)
        {
            return _coveragePlanAppService.GetCoveragePlanNamesForAutoCompleteByServiceIdAsync(providerId, serviceId, term);
        }

        [Authorize]
        [HttpGet]
        [Route("GetCoveragePlanNamesByServiceId")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetCoveragePlanNamesByServiceIdAsync(Guid providerId, Guid serviceId)
        {
            return _coveragePlanAppService.GetCoveragePlanNamesByServiceIdAsync(providerId, serviceId);
        }

        [Authorize]
        [HttpGet]
        [Route("GetProviderCoveragePlanNamesForAutoComplete")]
        public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetProviderCoveragePlanNamesForAutoCompleteAsync(Guid providerId, string term)
        {
            return _coveragePlanAppService.GetProviderCoveragePlanNamesForAutoCompleteAsync(providerId, term);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("GetCoveragePlanBranches")]
        public Task<ResultDto<List<CoveragePlanBranchDto>>> GetCoveragePlanBranchesAsync(Guid coveragePlanId)
        {
            return _coveragePlanAppService.GetCoveragePlanBranchesAsync(coveragePlanId);
        }

        /// <summary>
        /// The policy is named by a literal string rather than a MasterdataPermissions constant, so
        /// it must match the registered permission name exactly. The caller passes the desired
        /// isActive value, and the service receives it as given rather than flipping the current
        /// state.
        /// </summary>
        [Authorize("Masterdata.CoveragePlan.DeacticateCoveragePlan")]
        [HttpPut]
        [Route("ToggleCoveragePlanActivation")]
        public Task<ResultDto<CoveragePlanDto>> ToggleCoveragePlanActivationAsync(Guid id, bool isActive)
        {
            return _coveragePlanAppService.ToggleCoveragePlanActivationAsync(id, isActive);
        }

        /// <summary>
        /// Guarded by Update rather than Default because it returns UpdateCoveragePlanDto, the same
        /// shape UpdateAsync accepts.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.Update)]
        [HttpGet]
        [Route("GetForUpdate")]
        public Task<ResultDto<UpdateCoveragePlanDto>> GetForUpdateAsync(Guid id)
        {
            return _coveragePlanAppService.GetForUpdateAsync(id);
        }

        /// <summary>
        /// Returns IRemoteStreamContent, which ABP writes to the response as a file stream instead
        /// of a ResultDto envelope.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("ExportCoveragePlan")]
        public Task<IRemoteStreamContent> ExportCoveragePlanAsync(Guid id)
        {
            return _coveragePlanAppService.ExportCoveragePlanAsync(id);
        }

        /// <summary>
        /// The sheet arrives as ABP remote stream content and goes straight to the service, where
        /// rows are read. The dedicated UploadCoveragePlan permission gates this endpoint.
        /// </summary>
        [Authorize(MasterdataPermissions.CoveragePlan.UploadCoveragePlan)]
        [HttpPost]
        [Route("Upload")]
        public Task<ResultDto> UploadAsync(IRemoteStreamContent excelSheet)
        {
            return _coveragePlanAppService.UploadAsync(excelSheet);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("GetDocuments")]
        public Task<ResultDto<List<CoveragePlanDocumentViewDto>>> GetDocumentsAsync(List<Guid> ids)
        {
            return _coveragePlanAppService.GetDocumentsAsync(ids);
        }

        [Authorize(MasterdataPermissions.CoveragePlan.Default)]
        [HttpGet]
        [Route("GetProviderCoveragePlansSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetProviderCoveragePlansSelectTwoListAsync(Guid providerId)
        {
            return _coveragePlanAppService.GetProviderCoveragePlansSelectTwoListAsync(providerId);
        }

        /// <summary>
        /// Unlike the other name lookups, this returns CoveragePlanValueObjectDto items rather than
        /// SelectTwoDto pairs, and it takes no search term.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("GetCoveragePlanNamesByProviderCategoryId")]
        public Task<ResultDto<PagedResultSelectDto<CoveragePlanValueObjectDto>>> GetCoveragePlanNamesByProviderCategoryIdAsync(Guid providerCategoryId)
        {
            return _coveragePlanAppService.GetCoveragePlanNamesByProviderCategoryIdAsync(providerCategoryId);
        }
    }
}
