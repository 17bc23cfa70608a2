/*
 * Title contract and DTOs with an IsDefault flag; besides CRUD, export and a selection list,
 * GetDefaultTitleAsync returns a bare Guid, not a ResultDto.
 */
namespace Melteria.Masterdata.Title;

public interface ITitleAppService : IMasterdataCrudExportAppService<TitleDto, TitleGetListDto, CreateUpdateTitleDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetTitlesSelectTwoListAsync();

    Task<Guid> GetDefaultTitleAsync();
}

public class TitleDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public bool IsDefault { get; set; }
}

public class TitleGetListDto : GetListInputDto
{
}

public class CreateUpdateTitleDto
{
    [Required]
    public string Name { get; set; }

    public bool IsDefault { get; set; }
}
