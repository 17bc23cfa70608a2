/*
 * Defines the category service contract, adding export and a select list to the common CRUD
 * members, and the DTOs carrying only a required name.
 */
namespace Melteria.Masterdata.Category;

public interface ICategoryAppService : IMasterdataCrudExportAppService<CategoryDto, CategoryGetListDto, CreateUpdateCategoryDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCategoriesSelectTwoListAsync();
}

public class CategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CategoryGetListDto : GetListInputDto
{
}

public class CreateUpdateCategoryDto
{
    [Required]
    public string Name { get; set; }
}
