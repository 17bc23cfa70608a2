/*
 * Exposes coverage plan services over HTTP under api/Masterdata/CoveragePlanService, forwarding
 * each action to the injected ICoveragePlanServiceAppService and returning its task with no
 * handling of its own. The class-level Authorize requires an authenticated caller everywhere. Most
 * actions add a CoveragePlans permission: single and bulk creation share
 * CoveragePlanServiceCreate, and the detail, edit-form, list and autocomplete reads share
 * ManageCoveragePlanServices. Several lookup actions carry no permission of their own, so they are
 * open to any signed-in user.
 */
using Asp.Versioning;
using Melteria.Masterdata.CoveragePlanService;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Melteria.Masterdata;

[Authorize]
[Area("masterdata")]
[RemoteService(Name = MasterdataRemoteServiceConsts.RemoteServiceName)]
[Route("api/Masterdata/CoveragePlanService")]
[ApiVersion("1.0")]
public class CoveragePlanServiceController : MasterdataController, ICoveragePlanServiceAppService
{
    private readonly ICoveragePlanServiceAppService _coveragePlanServiceAppService;

    public CoveragePlanServiceController(ICoveragePlanServiceAppService coveragePlanServiceAppService)
    {
        _coveragePlanServiceAppService = coveragePlanServiceAppService;
    }      


    [Authorize(MasterdataPermissions.CoveragePlans.CoveragePlanServiceCreate)]
    [HttpPost]
    public Task<ResultDto<CoveragePlanServiceDto>> CreateAsync(CreateUpdateCoveragePlanServiceDto input)
    {
        return _coveragePlanServiceAppService.CreateAsync(input);
    }

    /// <summary>
    /// Bulk creation is checked against the same permission as single creation, so a caller allowed
    /// to add one service can add a whole list in one request.
    /// </summary>
    [Authorize(MasterdataPermissions.CoveragePlans.CoveragePlanServiceCreate)]
    [HttpPost("CreateMany")]
    public Task<ResultDto> CreateManyAsync(List<CreateUpdateCoveragePlanServiceDto> input)
    {
        return _coveragePlanServiceAppService.CreateManyAsync(input);
    }

    /// <summary>
    /// Deletion takes coveragePlanId together with the ids array, and the controller passes both on
    /// unchanged. It does not check that the ids belong to that plan, so that pairing is left to
    /// the service.
    /// </summary>
    [Authorize(MasterdataPermissions.CoveragePlans.CoveragePlanServiceDelete)]
    [HttpDelete("DeleteMany")]
    public Task<ResultDto> DeleteManyAsync(Guid coveragePlanId, Guid[] ids)
    {
        return _coveragePlanServiceAppService.DeleteManyAsync(coveragePlanId,ids);
    }

    [Authorize(MasterdataPermissions.CoveragePlans.ManageCoveragePlanServices)]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CoveragePlanServiceDto>> GetAsync(Guid id)
    {
        return _coveragePlanServiceAppService.GetAsync(id);
    }

    /// <summary>
    /// The bare Authorize adds nothing to the class-level one, so this lookup needs only a
    /// signed-in user. Its query parameters bind by name, so callers send serviceId and
    /// coveraegPlanId as spelled.
    /// </summary>
    [Authorize]
    [HttpGet("GetByServiceAndCoveragePlanId")]
    public Task<ResultDto<CoveragePlanServiceDto>> GetByServiceAndCoveragePlanIdAsync(Guid serviceId, Guid coveraegPlanId)
    {
        return _coveragePlanServiceAppService.GetByServiceAndCoveragePlanIdAsync(serviceId, coveraegPlanId);
    }

    /// <summary>
    /// Returns the create/update input type rather than the display DTO, which is the same type
    /// that UpdateAsync accepts.
    /// </summary>
    [Authorize(MasterdataPermissions.CoveragePlans.ManageCoveragePlanServices)]
    [HttpGet("GetForUpdate")]
    public Task<ResultDto<CreateUpdateCoveragePlanServiceDto>> GetForUpdateAsync(Guid id)
    {
        return _coveragePlanServiceAppService.GetForUpdateAsync(id);
    }

    [Authorize(MasterdataPermissions.CoveragePlans.ManageCoveragePlanServices)]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CoveragePlanServiceDto>>> GetListAsync(CoveragePlanServiceGetListDto input)
    {
        return _coveragePlanServiceAppService.GetListAsync(input);
    }

    [Authorize(MasterdataPermissions.CoveragePlans.ManageCoveragePlanServices)]
    [HttpGet("GetNamesForAutoCompleteByCoveragePlanId")]
    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetNamesForAutoCompleteByCoveragePlanIdAsync(Guid coveragePlanId, string? term)
    {
        return _coveragePlanServiceAppService.GetNamesForAutoCompleteByCoveragePlanIdAsync(coveragePlanId, term);
    }

    [Authorize(MasterdataPermissions.CoveragePlans.CoveragePlanServiceEdit)]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CoveragePlanServiceDto>> UpdateAsync(Guid id, CreateUpdateCoveragePlanServiceDto input)
    {
        return _coveragePlanServiceAppService.UpdateAsync(id,input);
    }

    /// <summary>
    /// This action and the two after it have no method-level Authorize, so only the class-level
    /// requirement of an authenticated caller applies.
    /// </summary>
    [HttpGet("GetSelectListByCoveragePlanId")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetSelectListByCoveragePlanIdAsync(Guid coveragePlanId)
    {
        return _coveragePlanServiceAppService.GetSelectListByCoveragePlanIdAsync(coveragePlanId);
    }

    [HttpGet("GetAll")]
    public Task<ResultDto<List<CoveragePlanServiceDto>>> GetAllAsync(CoveragePlanServiceGetListDto input)
    {
        return _coveragePlanServiceAppService.GetAllAsync(input);
    }

    [HttpGet("IsServiceExistForCoveragePlan")]
    public Task<ResultDto<bool>> IsServiceExistForCoveragePlanAsync(Guid coveragePlanId, Guid serviceId)
    {
        return _coveragePlanServiceAppService.IsServiceExistForCoveragePlanAsync(coveragePlanId, serviceId);
    }

    /// <summary>
    /// Changes the sync flag for every listed id in one call. The controller applies enableSync as
    /// given and passes an empty list through for the service to handle.
    /// </summary>
    [Authorize(MasterdataPermissions.CoveragePlans.ManageCoveragePlanServices)]
    [HttpPost("UpdateCoveragePlanSyncProperity")]
    public Task<ResultDto> UpdateCoveragePlanSyncProperityAsync(List<Guid> ids, bool enableSync)
    {
        return _coveragePlanServiceAppService.UpdateCoveragePlanSyncProperityAsync(ids, enableSync);
    }
}
