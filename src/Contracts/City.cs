/*
 * Defines the city contract with export and a select list, and the DTOs that tie each city to its
 * state by id.
 */
namespace Melteria.Masterdata.City;

public interface ICityAppService : IMasterdataCrudExportAppService<CityDto, CityGetListDto, CreateUpdateCityDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCitiesSelectTwoListByStateIdAsync(Guid countryId);
}

public class CityDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public Guid StateId { get; set; }
}

public class CityGetListDto : GetListInputDto
{
}

public class CreateUpdateCityDto
{
    [Required]
    public string Name { get; set; }

    public Guid StateId { get; set; }
}
