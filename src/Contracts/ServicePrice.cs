/*
 * Service price contract and DTOs, each linking a service id and a currency id to a decimal
 * amount; the service adds nothing to shared CRUD and export.
 */
namespace Melteria.Masterdata.ServicePrice;

public interface IServicePriceAppService : IMasterdataCrudExportAppService<ServicePriceDto, ServicePriceGetListDto, CreateUpdateServicePriceDto>
{
}

public class ServicePriceDto : EntityDto<Guid>
{
    public Guid ServiceId { get; set; }

    public Guid CurrencyId { get; set; }

    public decimal Price { get; set; }
}

public class ServicePriceGetListDto : GetListInputDto
{
}

public class CreateUpdateServicePriceDto
{
    public Guid ServiceId { get; set; }

    public Guid CurrencyId { get; set; }

    public decimal Price { get; set; }
}
