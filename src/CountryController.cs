/*
 * Exposes country master data over HTTP under api/Masterdata/Country by passing every request
 * straight to the injected ICountryAppService and returning its task unchanged. The class-level
 * Authorize requires an authenticated caller for all actions. Each action also demands a Country
 * permission: Default for reads, the select list and export, and Create, Update and Delete for
 * writes. The controller holds no state beyond the service reference, so its calls need no
 * particular order.
 */
using System;
using System.Collections.Generic;
using Melteria.Masterdata.Country;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Melteria.Masterdata.PagedResultToSelectTwo;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Content;

namespace Melteria.Masterdata;

[Authorize]
[Area("masterdata")]
[RemoteService(Name = MasterdataRemoteServiceConsts.RemoteServiceName)]
[Route("api/Masterdata/Country")]
[ApiVersion("1.0")]
public class CountryController : MasterdataController, ICountryAppService
{
    private readonly ICountryAppService _countryAppService;

    public CountryController(ICountryAppService countryAppService)
    {
        _countryAppService = countryAppService;
    }

    /// <summary>
    /// The Guid route constraint means a non-GUID id segment does not match this action, so the
    /// service is only ever called with a parsed id.
    /// </summary>
    [Authorize(MasterdataPermissions.Country.Default)]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CountryDto>> GetAsync(Guid id)
    {
        return _countryAppService.GetAsync(id);
    }

    [Authorize(MasterdataPermissions.Country.Default)]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CountryDto>>> GetListAsync(CountryGetListDto input)
    {
        return _countryAppService.GetListAsync(input);
    }

    [Authorize(MasterdataPermissions.Country.Default)]
    [HttpGet("GetCountriesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList()
    {
        return _countryAppService.GetCountriesSelectTwoList();
    }

    [Authorize(MasterdataPermissions.Country.Create)]
    [HttpPost]
    public Task<ResultDto<CountryDto>> CreateAsync(CreateUpdateCountryDto input)
    {
        return _countryAppService.CreateAsync(input);
    }

    [Authorize(MasterdataPermissions.Country.Update)]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CountryDto>> UpdateAsync(Guid id, CreateUpdateCountryDto input)
    {
        return _countryAppService.UpdateAsync(id, input);
    }

    [Authorize(MasterdataPermissions.Country.Delete)]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _countryAppService.DeleteAsync(id);
    }

    /// <summary>
    /// Export is gated by the read permission Default and takes the same filter type as GetList.
    /// Anyone who may list countries may therefore also download them as a stream.
    /// </summary>
    [HttpGet("Export")]
    [Authorize(MasterdataPermissions.Country.Default)]
    public Task<IRemoteStreamContent> ExportAsync(CountryGetListDto input)
    {
        return _countryAppService.ExportAsync(input);
    }
}
