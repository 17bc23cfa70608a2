/*
 * CRUD over categories, plus a select list of every category wrapped in a ResultDto.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.Category;

public class CategoryAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<Category, CategoryDto, CategoryGetListDto, CreateUpdateCategoryDto>(dbContext), ICategoryAppService
{
    public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCategoriesSelectTwoListAsync()
    {
        return Set.ToSelectTwoListAsync();
    }
}
