/*
 * Serves category masterdata under api/Masterdata/Category by passing each request to the injected
 * ICategoryAppService and returning that service's task directly, so the controller itself adds
 * only routing and authorization. Results are wrapped in ResultDto, and because the class
 * implements the service interface, its signatures follow that contract.
 */
using Asp.Versioning;
using Melteria.Masterdata.Category;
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
[Route("api/Masterdata/Category")]
[ApiVersion("1.0", Deprecated = false)]
public class CategoryController : MasterdataController, ICategoryAppService
{
    /// <summary>
    /// The field is assigned once in the constructor, and every action delegates to it.
    /// </summary>
    private ICategoryAppService _categoryAppService;

    public CategoryController(ICategoryAppService categoryAppService)
    {
        _categoryAppService = categoryAppService;
    }

    [Authorize("Masterdata.Category")]
    [HttpGet("{id:Guid}")]
    public Task<ResultDto<CategoryDto>> GetAsync(Guid id)
    {
        return _categoryAppService.GetAsync(id);
    }

    [Authorize("Masterdata.Category")]
    [HttpGet("GetList")]
    public Task<ResultDto<PagedResultDto<CategoryDto>>> GetListAsync(CategoryGetListDto input)
    {
        return _categoryAppService.GetListAsync(input);
    }

    /// <summary>
    /// Unlike GetList, this action takes no paging or filter input.
    /// </summary>
    [Authorize("Masterdata.Category")]
    [HttpGet("GetCategoriesSelectTwoList")]
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCategoriesSelectTwoListAsync()
    {
        return _categoryAppService.GetCategoriesSelectTwoListAsync();
    }

    [Authorize("Masterdata.Category.Create")]
    [HttpPost]
    public Task<ResultDto<CategoryDto>> CreateAsync(CreateUpdateCategoryDto input)
    {
        return _categoryAppService.CreateAsync(input);
    }

    /// <summary>
    /// The id comes from the route and the body supplies the new values, and both are passed to the
    /// service unchanged.
    /// </summary>
    [Authorize("Masterdata.Category.Update")]
    [HttpPut("{id:Guid}")]
    public Task<ResultDto<CategoryDto>> UpdateAsync(Guid id, CreateUpdateCategoryDto input)
    {
        return _categoryAppService.UpdateAsync(id, input);
    }

    [Authorize("Masterdata.Category.Delete")]
    [HttpDelete("{id:Guid}")]
    public Task<ResultDto> DeleteAsync(Guid id)
    {
        return _categoryAppService.DeleteAsync(id);
    }

    /// <summary>
    /// This takes the same filter type as GetList but returns IRemoteStreamContent, which ABP
    /// writes to the response as a file stream rather than as JSON.
    /// </summary>
    [Authorize("Masterdata.Category")]
    [HttpGet("Export")]
    public Task<IRemoteStreamContent> ExportAsync(CategoryGetListDto input)
    {
        return _categoryAppService.ExportAsync(input);
    }
}
