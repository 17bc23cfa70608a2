/*
 * Serves city masterdata under api/Masterdata/City, delegating every action to the injected
 * ICityAppService and handing back its task without awaiting it. Each action is gated first by the
 * class-wide Authorize, which needs an authenticated user, and then by a named policy: the City
 * policy for reads and export, and separate Create, Update or Delete policies for changes.
 */
using Asp.Versioning;
using Melteria.Masterdata.City;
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
[Route("api/Masterdata/City")]
[ApiVersion("1.0", Deprecated = false)]
public class CityController : MasterdataController, ICityAppService
{
    /// <summary>
    /// This injected dependency does all the work, and it is set once in the constructor.
    /// </summary>
    private ICityAppService _cityAppService;

    public CityController(ICityAppService cityAppService)
    {
        _cityAppService = cityAppService;
    }

    [Authorize("Masterdata.City")]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CityDto>> GetAsync(Guid id)
    {
        return _cityAppService.GetAsync(id);
    }

    [Authorize("Masterdata.City")]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CityDto>>> GetListAsync(CityGetListDto input)
    {
        return _cityAppService.GetListAsync(input);
    }

    /// <summary>
    /// The query parameter is bound by its name, countryId, so callers must send the value under
    /// that key, and it is forwarded untouched.
    /// </summary>
    [Authorize("Masterdata.City")]
    [HttpGet("GetCitiesSelectTwoListByStateId")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid countryId)
    {
        return _cityAppService.GetCitiesSelectTwoListByStateIdAsync(countryId);
    }

    [Authorize("Masterdata.City.Create")]
    [HttpPost]
    public Task<ResultDto<CityDto>> CreateAsync(CreateUpdateCityDto input)
    {
        return _cityAppService.CreateAsync(input);
    }

    [Authorize("Masterdata.City.Update")]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CityDto>> UpdateAsync(Guid id, CreateUpdateCityDto input)
    {
        return _cityAppService.UpdateAsync(id, input);
    }

    [Authorize("Masterdata.City.Delete")]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _cityAppService.DeleteAsync(id);
    }

    /// <summary>
    /// This takes the same filter input as GetList and returns a file stream instead of a paged
    /// result.
    /// </summary>
    [Authorize("Masterdata.City")]
    [HttpGet("Export")]
    public Task<IRemoteStreamContent> ExportAsync(CityGetListDto input)
    {
        return _cityAppService.ExportAsync(input);
    }
}
