/*
 * Exposes the title application service as versioned HTTP endpoints under api/Masterdata/Title.
 * Each action passes its arguments unchanged to the injected service and returns that service's
 * task. The controller holds no state beyond the service. Read endpoints need the Masterdata.Title
 * permission, while create, update and delete each need their own permission.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Asp.Versioning;
using Melteria.Masterdata.Title;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace Melteria.Masterdata;


/// <summary>
/// Implementing the service interface keeps these action signatures matched to it. The class-level
/// Authorize requires a signed-in user before any per-action permission check.
/// </summary>
[Authorize]
[Area("masterdata")]
[RemoteService(Name = "Masterdata")]
[Route("api/Masterdata/Title")]
[ApiVersion("1.0")]
public class TitleController : MasterdataController, Title.ITitleAppService
{
    private readonly ITitleAppService _titleAppService;

    public TitleController(ITitleAppService titleAppService)
    {
        _titleAppService = titleAppService;
    }

    [Authorize("Masterdata.Title")]
    [HttpGet]
    [Route("{id:Guid}")]
    public Task<ResultDto<TitleDto>> GetAsync(Guid id)
    {
        return _titleAppService.GetAsync(id);
    }

    [Authorize("Masterdata.Title")]
    [HttpGet]
    [Route("GetList")]
    public Task<ResultDto<PagedResultDto<TitleDto>>> GetListAsync(TitleGetListDto input)
    {
        return _titleAppService.GetListAsync(input);
    }

    [Authorize("Masterdata.Title")]
    [HttpGet]
    [Route("GetTitlesSelectTwoList")]
    public Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetTitlesSelectTwoListAsync()
    {
        return _titleAppService.GetTitlesSelectTwoListAsync();
    }

    [Authorize("Masterdata.Title.Create")]
    [HttpPost]
    public Task<ResultDto<TitleDto>> CreateAsync(CreateUpdateTitleDto input)
    {
        return _titleAppService.CreateAsync(input);
    }

    /// <summary>
    /// The id comes from the route and the new values from the body. Because of the Guid route
    /// constraint, a non-GUID id does not match this action.
    /// </summary>
    [Authorize("Masterdata.Title.Update")]
    [HttpPut]
    [Route("{id:Guid}")]
    public Task<ResultDto<TitleDto>> UpdateAsync(Guid id, CreateUpdateTitleDto input)
    {
        return _titleAppService.UpdateAsync(id, input);
    }

    [Authorize("Masterdata.Title.Delete")]
    [HttpDelete]
    [Route("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _titleAppService.DeleteAsync(id);
    }

    /// <summary>
    /// This returns a stream for download instead of a ResultDto. It takes the same input type as
    /// GetList.
    /// </summary>
    [Authorize("Masterdata.Title")]
    [HttpGet]
    [Route("Export")]
    public Task<IRemoteStreamContent> ExportAsync(TitleGetListDto input)
    {
        return _titleAppService.ExportAsync(input);
    }

    [Authorize("Masterdata.Title")]
    [HttpGet]
    [Route("GetDefaultTitle")]
    public Task<Guid> GetDefaultTitleAsync()
    {
        return _titleAppService.GetDefaultTitleAsync();
    }
}
