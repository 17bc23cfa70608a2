/*
 * Defines the currency service contract, the common CRUD members plus export and a select list,
 * with DTOs holding a required name and an optional code.
 */
namespace Melteria.Masterdata.Currency;

public interface ICurrencyAppService : IMasterdataCrudExportAppService<CurrencyDto, CurrencyGetListDto, CreateUpdateCurrencyDto>
{
    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetCurrenciesSelectTwoListAsync();
}

public class CurrencyDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string? Code { get; set; }
}

public class CurrencyGetListDto : GetListInputDto
{
}

public class CreateUpdateCurrencyDto
{
    [Required]
    public string Name { get; set; }

    public string? Code { get; set; }
}
