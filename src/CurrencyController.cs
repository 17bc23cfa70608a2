/*
 * Exposes currency master data over HTTP under api/Masterdata/Currency by forwarding each action
 * to the injected ICurrencyAppService and returning its task unchanged. Callers must be
 * authenticated because of the class-level Authorize. Every action also demands a Currency
 * permission: Default for single reads, lists, the select list and export, and Create, Update and
 * Delete for writes.
 */
using System;
using System.Collections.Generic;
using Melteria.Masterdata.Currency;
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
[Route("api/Masterdata/Currency")]
[ApiVersion("1.0")]
public class CurrencyController : MasterdataController, ICurrencyAppService
{
    private readonly ICurrencyAppService _currencyAppService;

    public CurrencyController(ICurrencyAppService currencyAppService)
    {
        _currencyAppService = currencyAppService;
    }

    [Authorize(MasterdataPermissions.Currency.Default)]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CurrencyDto>> GetAsync(Guid id)
    {
        return _currencyAppService.GetAsync(id);
    }

    [Authorize(MasterdataPermissions.Currency.Default)]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CurrencyDto>>> GetListAsync(CurrencyGetListDto input)
    {
        return _currencyAppService.GetListAsync(input);
    }

    /// <summary>
    /// Takes no paging or filter input, so the service alone decides which currencies go into the
    /// select list, returned in one response.
    /// </summary>
    [Authorize(MasterdataPermissions.Currency.Default)]
    [HttpGet("GetCurrenciesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync()
    {
        return _currencyAppService.GetCurrenciesSelectTwoListAsync();
    }

    [Authorize(MasterdataPermissions.Currency.Create)]
    [HttpPost]
    public Task<ResultDto<CurrencyDto>> CreateAsync(CreateUpdateCurrencyDto input)
    {
        return _currencyAppService.CreateAsync(input);
    }

    [Authorize(MasterdataPermissions.Currency.Update)]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CurrencyDto>> UpdateAsync(Guid id, CreateUpdateCurrencyDto input)
    {
        return _currencyAppService.UpdateAsync(id, input);
    }

    [Authorize(MasterdataPermissions.Currency.Delete)]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _currencyAppService.DeleteAsync(id);
    }

    /// <summary>
    /// Export reuses the Default read permission and the GetList filter type. It streams the result
    /// as IRemoteStreamContent rather than wrapping it in a ResultDto.
    /// </summary>
    [HttpGet("Export")]
    [Authorize(MasterdataPermissions.Currency.Default)]
    public Task<IRemoteStreamContent> ExportAsync(CurrencyGetListDto input)
    {
        return _currencyAppService.ExportAsync(input);
    }
}
