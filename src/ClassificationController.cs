/*
 * Serves classification masterdata under api/Masterdata/Classification by forwarding each call to
 * the injected IClassificationAppService. The controller adds only routing and authorization. The
 * class-level Authorize rejects anonymous callers, and each action names a Classification policy:
 * the base one for reads and export, and separate Create, Update and Delete ones for writes.
 */
using Asp.Versioning;
using Melteria.Masterdata.Classification;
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
[Route("api/Masterdata/Classification")]
[ApiVersion("1.0", Deprecated = false)]
public class ClassificationController : MasterdataController, IClassificationAppService
{
    /// <summary>
    /// The field is assigned once in the constructor, and each action returns this service's task
    /// directly.
    /// </summary>
    private IClassificationAppService _classificationAppService;

    public ClassificationController(IClassificationAppService classificationAppService)
    {
        _classificationAppService = classificationAppService;
    }

    /// <summary>
    /// The Guid constraint keeps this route from catching literal segments such as GetList or
    /// Export.
    /// </summary>
    [Authorize("Masterdata.Classification")]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<ClassificationDto>> GetAsync(Guid id)
    {
        return _classificationAppService.GetAsync(id);
    }

    [Authorize("Masterdata.Classification")]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<ClassificationDto>>> GetListAsync(ClassificationGetListDto input)
    {
        return _classificationAppService.GetListAsync(input);
    }

    [Authorize("Masterdata.Classification")]
    [HttpGet("GetClassificationsSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetClassificationsSelectTwoListAsync()
    {
        return _classificationAppService.GetClassificationsSelectTwoListAsync();
    }

    [Authorize("Masterdata.Classification.Create")]
    [HttpPost]
    public Task<ResultDto<ClassificationDto>> CreateAsync(CreateUpdateClassificationDto input)
    {
        return _classificationAppService.CreateAsync(input);
    }

    [Authorize("Masterdata.Classification.Update")]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<ClassificationDto>> UpdateAsync(Guid id, CreateUpdateClassificationDto input)
    {
        return _classificationAppService.UpdateAsync(id, input);
    }

    /// <summary>
    /// Delete has its own policy, so a caller allowed to update cannot delete unless also granted
    /// that policy.
    /// </summary>
    [Authorize("Masterdata.Classification.Delete")]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _classificationAppService.DeleteAsync(id);
    }

    /// <summary>
    /// Export is a GET that uses the same filter DTO as GetList, and its IRemoteStreamContent
    /// result is streamed to the client as a file instead of being serialized as JSON.
    /// </summary>
    [Authorize("Masterdata.Classification")]
    [HttpGet("Export")]
    public Task<IRemoteStreamContent> ExportAsync(ClassificationGetListDto input)
    {
        return _classificationAppService.ExportAsync(input);
    }

}
