/*
 * Defines the country service contract with export and a select list, and DTOs carrying a required
 * name and an optional code.
 */
namespace Melteria.Masterdata.Country;

public interface ICountryAppService : IMasterdataCrudExportAppService<CountryDto, CountryGetListDto, CreateUpdateCountryDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCountriesSelectTwoList();
}

public class CountryDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string? Code { get; set; }
}

public class CountryGetListDto : GetListInputDto
{
}

public class CreateUpdateCountryDto
{
    [Required]
    public string Name { get; set; }

    public string? Code { get; set; }
}
