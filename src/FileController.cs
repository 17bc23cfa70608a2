/*
 * Serves file records over HTTP under api/Masterdata/File, requiring an authenticated caller plus
 * a permission policy on each action. Every action passes its arguments to the injected
 * IFileAppService and returns the service's result unchanged, except DownloadAsync, which turns
 * the service's (FileDto, byte[]) pair into a file response. The controller implements
 * IFileAppService itself, so its public methods match the service interface.
 */
using System;
using System.Threading.Tasks;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.File;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;

namespace Melteria.Masterdata;

[RemoteService(true, Name = "Masterdata")]
[Route("api/Masterdata/File")]
[Area("masterdata")]
[ApiVersion("1.0", Deprecated = false)]
[Authorize]
public class FileController : MasterdataController, IFileAppService
{
    private readonly IFileAppService FileAppService;

    public FileController(IFileAppService fileAppService)
    {
        FileAppService = fileAppService;
    }

    [HttpGet]
    [Route("{id:Guid}")]
    [Authorize("Masterdata.File")]
    public async Task<ResultDto<FileDto>> GetAsync(Guid id)
    {
        return await FileAppService.GetAsync(id);
    }

    [HttpGet]
    [Route("GetList")]
    [Authorize("Masterdata.File")]
    public async Task<ResultDto<PagedResultDto<FileDto>>> GetListAsync(FileGetListDto input)
    {
        return await FileAppService.GetListAsync(input);
    }

    [HttpPost]
    [Authorize("Masterdata.File.Create")]
    public async Task<ResultDto<FileDto>> CreateAsync(CreateUpdateFileDto input)
    {
        return await FileAppService.CreateAsync(input);
    }

    [HttpPut]
    [Route("{id:Guid}")]
    [Authorize("Masterdata.File.Update")]
    public async Task<ResultDto<FileDto>> UpdateAsync(Guid id, CreateUpdateFileDto input)
    {
        return await FileAppService.UpdateAsync(id, input);
    }

    [HttpDelete]
    [Route("{id:Guid}")]
    [Authorize("Masterdata.File.Delete")]
    public async Task<ResultDto> DeleteAsync(Guid id)
    {
        return await FileAppService.DeleteAsync(id);
    }

    [Authorize("Masterdata.File.Download")]
    [HttpGet]
    [Route("Download")]
    public async Task<ActionResult> DownloadAsync(Guid id)
    {
      // Item1 carries the file's metadata, whose ContentType labels the response, and Item2 holds
      // the raw bytes sent as the body.
      var data = await FileAppService.DownloadFile(id);
      HttpContext.Response.ContentType = data.Item1.ContentType;
      return File(data.Item2, data.Item1.ContentType);
    }

    [Authorize("Masterdata.File.Download")]
    [HttpGet]
    [Route("DownloadFile/{id}")]
    public Task<Tuple<FileDto, byte[]>> DownloadFile(Guid id)
    {
      return FileAppService.DownloadFile(id);
    }

    [Authorize("Masterdata.File.Upload")]
    [HttpPost]
    [Route("Upload")]
    public Task<FileUploadDto> Upload(IRemoteStreamContent streamContent)
    {
      return FileAppService.Upload(streamContent);
    }
}
