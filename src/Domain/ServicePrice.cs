namespace Melteria.Masterdata.ServicePrice;

/// <summary>
/// Unnamed price entity linking a service id and a currency id to a decimal amount.
/// </summary>
public class ServicePrice : MasterdataEntity
{
    public Guid ServiceId { get; set; }

    public Guid CurrencyId { get; set; }

    public decimal Price { get; set; }
}
