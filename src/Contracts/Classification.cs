/*
 * Defines the classification service contract, adding export and a select list to the common CRUD
 * members, with name-only DTOs for reading, listing and writing.
 */
namespace Melteria.Masterdata.Classification;

public interface IClassificationAppService : IMasterdataCrudExportAppService<ClassificationDto, ClassificationGetListDto, CreateUpdateClassificationDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetClassificationsSelectTwoListAsync();
}

public class ClassificationDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class ClassificationGetListDto : GetListInputDto
{
}

public class CreateUpdateClassificationDto
{
    [Required]
    public string Name { get; set; }
}
