using Riok.Mapperly.Abstractions;

namespace Melteria.Masterdata;

[Mapper(RequiredMappingStrategy = RequiredMappingStrategy.None)]
public static partial class MasterdataMapper
{
    public static partial TTarget Map<TTarget>(object source);

    private static partial Country.CountryDto Map(Country.Country source);
}
