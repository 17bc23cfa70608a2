/*
 * Exposes cross-tenant provider records over HTTP under api/Masterdata/CrossTenentProvider, with
 * each action forwarding to the injected ICrossTenentProviderAppService and returning its task
 * as-is. The class-level Authorize requires an authenticated caller. Each action also adds a
 * CrossTenentProvider permission: Default for reads, and Create, Update and Delete for writes.
 */
using Asp.Versioning;
using Melteria.Masterdata.CrossTenentProvider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Melteria.Masterdata;
[Authorize]
[Area("masterdata")]
[RemoteService(Name = MasterdataRemoteServiceConsts.RemoteServiceName)]
[Route("api/Masterdata/CrossTenentProvider")]
[ApiVersion("1.0")]

public class CrossTenentProviderController : MasterdataController, ICrossTenentProviderAppService
{
    /// <summary>
    /// This is the controller's only dependency and is set once in the constructor. Every action
    /// delegates to it, so both results and errors come from the service.
    /// </summary>
    private readonly ICrossTenentProviderAppService _crossTenentProviderService;

    public CrossTenentProviderController(ICrossTenentProviderAppService crossTenentProviderAppService)
    {
        _crossTenentProviderService = crossTenentProviderAppService;
    }

    [Authorize(MasterdataPermissions.CrossTenentProvider.Default)]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CrossTenentProviderDto>> GetAsync(Guid id)
    {
        return _crossTenentProviderService.GetAsync(id);
    }

    [Authorize(MasterdataPermissions.CrossTenentProvider.Default)]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CrossTenentProviderDto>>> GetListAsync(CrossTenentProviderGetListDto input)
    {
        return _crossTenentProviderService.GetListAsync(input);
    }

    [Authorize(MasterdataPermissions.CrossTenentProvider.Create)]
    [HttpPost]
    public Task<ResultDto<CrossTenentProviderDto>> CreateAsync(CreateUpdateCrossTenentProviderDto input)
    {
        return _crossTenentProviderService.CreateAsync(input);
    }

    /// <summary>
    /// Update and delete take the id from the route, where the Guid constraint stops non-GUID
    /// segments before the service is reached.
    /// </summary>
    [Authorize(MasterdataPermissions.CrossTenentProvider.Update)]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CrossTenentProviderDto>> UpdateAsync(Guid id, CreateUpdateCrossTenentProviderDto input)
    {
        return _crossTenentProviderService.UpdateAsync(id, input);
    }

    [Authorize(MasterdataPermissions.CrossTenentProvider.Delete)]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _crossTenentProviderService.DeleteAsync(id);
    }
}
