/*
 * Serves branch masterdata over HTTP by handing every action to the injected IBranchAppService and
 * returning its result unchanged. Because the controller implements that same interface, its
 * method signatures must match the service contract exactly. The class-level Authorize admits only
 * signed-in callers, and most actions add a named policy that keeps read, create, update and
 * delete rights apart.
 */
using Asp.Versioning;
using Melteria.Masterdata.Branch;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace Melteria.Masterdata;

[Authorize]
[Area("masterdata")]
[RemoteService(Name = "Masterdata")]
[Route("api/Masterdata/Branch")]
[ApiVersion("1.0", Deprecated = false)]
public class BranchController : MasterdataController, IBranchAppService
{
    /// <summary>
    /// This is the only dependency, and every action forwards to it, so the returned data and its
    /// rules come from the service rather than from this class.
    /// </summary>
    private readonly IBranchAppService _branchAppService;

    public BranchController(IBranchAppService branchAppService)
    {
        _branchAppService = branchAppService;
    }

    /// <summary>
    /// With the Guid route constraint, a segment that is not a GUID matches no id route, so literal
    /// paths such as GetList or Export cannot be mistaken for an id.
    /// </summary>
    [Authorize("Masterdata.Branch")]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<BranchDto>> GetAsync(Guid id)
    {
        return _branchAppService.GetAsync(id);
    }

    [Authorize("Masterdata.Branch")]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<BranchDto>>> GetListAsync(BranchGetListDto input)
    {
        return _branchAppService.GetListAsync(input);
    }

    [Authorize("Masterdata.Branch")]
    [HttpGet("GetBranchesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetBranchesSelectTwoListAsync()
    {
        return _branchAppService.GetBranchesSelectTwoListAsync();
    }

    /// <summary>
    /// No policy is named here, so any authenticated caller reaches this action, and the service
    /// decides which branches come back.
    /// </summary>
    [HttpGet("GetUserBranchesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetUserBranchesSelectTwoListAsync()
    {
        return _branchAppService.GetUserBranchesSelectTwoListAsync();
    }


    [Authorize("Masterdata.Branch.Create")]
    [HttpPost]
    public Task<ResultDto<BranchDto>> CreateAsync(CreateUpdateBranchDto input)
    {
        return _branchAppService.CreateAsync(input);
    }

    [Authorize("Masterdata.Branch.Update")]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<BranchDto>> UpdateAsync(Guid id, CreateUpdateBranchDto input)
    {
        return _branchAppService.UpdateAsync(id, input);
    }

    [Authorize("Masterdata.Branch.Delete")]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _branchAppService.DeleteAsync(id);
    }

    [Authorize("Masterdata.Branch")]
    [HttpGet("Export")]
    public Task<IRemoteStreamContent> ExportAsync(BranchGetListDto input)
    {
        return _branchAppService.ExportAsync(input);
    }

    [Authorize("Masterdata.Branch")]
    [HttpGet("GetListByIds")]
    public Task<ResultDto<List<BranchDto>>> GetListByIdsAsync(List<Guid> ids)
    {
        return _branchAppService.GetListByIdsAsync(ids);
    }

    [Authorize("Masterdata.Branch")]
    [HttpGet("GetBranchAndRoomWorkingHoursForDay/{branchId:Guid}")]
    public async Task<ResultDto<WorkingHoursRangeDto>> GetBranchAndRoomWorkingHoursForDayAsync(Guid branchId, [FromQuery] List<Guid> roomIds)
    {
        return await _branchAppService.GetBranchAndRoomWorkingHoursForDayAsync(branchId, roomIds);
    }
}
