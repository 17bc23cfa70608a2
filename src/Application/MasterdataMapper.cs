/*
 * Maps entities to DTOs with Mapperly-generated code. The public generic Map checks the source's
 * runtime type and the requested target, then calls the matching private method below, whose body
 * is generated from property names. RequiredMappingStrategy.None keeps unmapped members from
 * raising diagnostics.
 */
using Riok.Mapperly.Abstractions;

namespace Melteria.Masterdata;

[Mapper(RequiredMappingStrategy = RequiredMappingStrategy.None)]
public static partial class MasterdataMapper
{
    /// <summary>
    /// Only source and target pairs declared below can be resolved, and services call this as
    /// Map&lt;TDto&gt;(entity).
    /// </summary>
    public static partial TTarget Map<TTarget>(object source);

    private static partial Country.CountryDto Map(Country.Country source);

    private static partial State.StateDto Map(State.State source);

    private static partial City.CityDto Map(City.City source);

    private static partial Currency.CurrencyDto Map(Currency.Currency source);

    private static partial Category.CategoryDto Map(Category.Category source);

    private static partial Classification.ClassificationDto Map(Classification.Classification source);

    private static partial ServiceType.ServiceTypeDto Map(ServiceType.ServiceType source);

    private static partial ServiceGroup.ServiceGroupDto Map(ServiceGroup.ServiceGroup source);

    private static partial CrossTenentProvider.CrossTenentProviderDto Map(CrossTenentProvider.CrossTenentProvider source);

    private static partial Title.TitleDto Map(Title.Title source);

    private static partial IdentityType.IdentityTypeDto Map(IdentityType.IdentityType source);

    private static partial CancelReason.CancelReasonDto Map(CancelReason.CancelReason source);

    private static partial DiscountReason.DiscountReasonDto Map(DiscountReason.DiscountReason source);

    private static partial Branch.BranchDto Map(Branch.Branch source);

    private static partial Room.RoomDto Map(Room.Room source);

    private static partial LocalUser.LocalUserDto Map(LocalUser.LocalUser source);

    private static partial LocalUser.LocalUserLogDto Map(LocalUser.LocalUserLog source);

    private static partial RequestPortal.RequestTypeDto Map(RequestPortal.RequestType source);

    /// <summary>
    /// FileAppService.Upload reaches this through Map&lt;FileUploadDto&gt;.
    /// </summary>
    private static partial File.FileUploadDto MapToUpload(File.File source);

    private static partial Modality.ModalityDto Map(Modality.Modality source);

    private static partial Service.ServiceDto Map(Service.Service source);

    private static partial ServicePrice.ServicePriceDto Map(ServicePrice.ServicePrice source);

    private static partial CoveragePlan.CoveragePlanDto Map(CoveragePlan.CoveragePlan source);

    /// <summary>
    /// This needs its own name because C# cannot overload Map on return type alone; the generic Map
    /// picks it when UpdateCoveragePlanDto is requested.
    /// </summary>
    private static partial CoveragePlan.UpdateCoveragePlanDto MapToUpdate(CoveragePlan.CoveragePlan source);

    private static partial CoveragePlan.CoveragePlanLogDto Map(CoveragePlan.CoveragePlanLog source);

    private static partial CoveragePlanService.CoveragePlanServiceDto Map(CoveragePlanService.CoveragePlanService source);

    /// <summary>
    /// Selected when GetForUpdateAsync asks for CreateUpdateCoveragePlanServiceDto.
    /// </summary>
    private static partial CoveragePlanService.CreateUpdateCoveragePlanServiceDto MapToUpdate(CoveragePlanService.CoveragePlanService source);
}
