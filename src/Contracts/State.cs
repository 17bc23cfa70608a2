/*
 * State contract and DTOs, each state tied to a country by CountryId; besides shared CRUD and
 * export, the service lists one country's states for selection.
 */
namespace Melteria.Masterdata.State;

public interface IStateAppService : IMasterdataCrudExportAppService<StateDto, StateGetListDto, CreateUpdateStateDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetStatesSelectTwoListByCountryIdAsync(Guid countryId);
}

public class StateDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid CountryId { get; set; }
}

public class StateGetListDto : GetListInputDto
{
}

public class CreateUpdateStateDto
{
    [Required]
    public string Name { get; set; }

    public Guid CountryId { get; set; }
}
