/*
 * Serves cancel reasons under api/Masterdata/CancelReason by forwarding each action to the
 * injected ICancelReasonAppService. Unlike the other controllers here, it returns bare DTOs rather
 * than ResultDto wrappers. Delete returns a plain Task, so a successful delete sends back no body.
 */
using Asp.Versioning;
using Melteria.Masterdata.CancelReason;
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
[RemoteService(Name = "Masterdata")]
[Route("api/Masterdata/CancelReason")]
[ApiVersion("1.0", Deprecated = false)]
public class CancelReasonController : MasterdataController, ICancelReasonAppService
{
    /// <summary>
    /// The field is set once in the constructor and used by every action.
    /// </summary>
    private ICancelReasonAppService _cancelReasonAppService;

    public CancelReasonController(ICancelReasonAppService cancelReasonAppService)
    {
        _cancelReasonAppService = cancelReasonAppService;
    }

    [Authorize("Masterdata.CancelReason")]
    [HttpGet("{id:Guid}")]
    public Task<CancelReasonDto> GetAsync(Guid id)
    {
        return _cancelReasonAppService.GetAsync(id);
    }

    [Authorize("Masterdata.CancelReason")]
    [HttpGet("GetList")]
    public Task<PagedResultDto<CancelReasonDto>> GetListAsync(CancelReasonGetListDto input)
    {
        return _cancelReasonAppService.GetListAsync(input);
    }

    /// <summary>
    /// No policy is named, so this needs only an authenticated caller. isOrder is read from the
    /// query string, and if it is left out it binds to false.
    /// </summary>
    [HttpGet("GetSelectTwoListAsync")]
    public Task<List<SelectTwoDto<Guid>>> GetSelectTwoListAsync(bool isOrder)
    {
        return _cancelReasonAppService.GetSelectTwoListAsync(isOrder);
    }

    /// <summary>
    /// Create, update and delete each require their own policy, so read access alone does not
    /// permit changes.
    /// </summary>
    [Authorize("Masterdata.CancelReason.Create")]
    [HttpPost]
    public Task<CancelReasonDto> CreateAsync(CreateUpdateCancelReasonDto input)
    {
        return _cancelReasonAppService.CreateAsync(input);
    }

    [Authorize("Masterdata.CancelReason.Update")]
    [HttpPut("{id:Guid}")]
    public Task<CancelReasonDto> UpdateAsync(Guid id, CreateUpdateCancelReasonDto input)
    {
        return _cancelReasonAppService.UpdateAsync(id, input);
    }

    [Authorize("Masterdata.CancelReason.Delete")]
    [HttpDelete("{id:Guid}")]
    public Task DeleteAsync(Guid id)
    {
        return _cancelReasonAppService.DeleteAsync(id);
    }
}
