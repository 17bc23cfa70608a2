/*
 * Holds the shared contract pieces of the masterdata module: the success-or-message result wrapper
 * the services answer with, the remote service and permission name constants, the generic CRUD
 * contracts the entity services extend, the module class that registers the localization resource,
 * and the list input and select-box DTOs. Permission names are built by concatenation from the
 * group name, so renaming the group renames every permission.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata
{
    /// <summary>
    /// IsSuccess tells whether the call worked; on failure Message carries the reason.
    /// </summary>
    public class ResultDto
    {
        public bool IsSuccess { get; set; }

        public string? Message { get; set; }

        public static ResultDto Success() => new() { IsSuccess = true };

        /// <summary>
        /// The type parameter is inferred, so ResultDto.Success(list) gives a
        /// ResultDto&lt;List&lt;...&gt;&gt;.
        /// </summary>
        public static ResultDto<T> Success<T>(T data) => new() { IsSuccess = true, Data = data };

        /// <summary>
        /// IsSuccess stays at its default false; only the message is set, and the generic form
        /// leaves Data at its default too.
        /// </summary>
        public static ResultDto Failure(string message) => new() { Message = message };

        public static ResultDto<T> Failure<T>(string message) => new() { Message = message };
    }

    public class ResultDto<T> : ResultDto
    {
        /// <summary>
        /// Stays at its default on failure, so read it only after checking IsSuccess.
        /// </summary>
        public T? Data { get; set; }
    }

    public static class MasterdataRemoteServiceConsts
    {
        public const string RemoteServiceName = "Masterdata";
    }

    public static class MasterdataPermissions
    {
        public const string GroupName = "Masterdata";

        public static class Country
        {
            /// <summary>
            /// Gives "Masterdata.Country"; the actions append to it, as in
            /// "Masterdata.Country.Create".
            /// </summary>
            public const string Default = GroupName + ".Country";
            public const string Create = Default + ".Create";
            public const string Update = Default + ".Update";
            public const string Delete = Default + ".Delete";
        }

        public static class Currency
        {
            public const string Default = GroupName + ".Currency";
            public const string Create = Default + ".Create";
            public const string Update = Default + ".Update";
            public const string Delete = Default + ".Delete";
        }

        public static class CrossTenentProvider
        {
            public const string Default = GroupName + ".CrossTenentProvider";
            public const string Create = Default + ".Create";
            public const string Update = Default + ".Update";
            public const string Delete = Default + ".Delete";
        }

        public static class CoveragePlan
        {
            public const string Default = GroupName + ".CoveragePlan";
            public const string Create = Default + ".Create";
            public const string Update = Default + ".Update";
            public const string Delete = Default + ".Delete";
            /// <summary>
            /// An extra permission for uploading a coverage plan, beyond the usual three.
            /// </summary>
            public const string UploadCoveragePlan = Default + ".UploadCoveragePlan";
        }

        public static class CoveragePlans
        {
            /// <summary>
            /// A separate group with a plural name, so
            /// "Masterdata.CoveragePlans.CoveragePlanServiceCreate" stays distinct from the
            /// CoveragePlan names above.
            /// </summary>
            public const string Default = GroupName + ".CoveragePlans";
            public const string ManageCoveragePlanServices = Default + ".ManageCoveragePlanServices";
            public const string CoveragePlanServiceCreate = Default + ".CoveragePlanServiceCreate";
            public const string CoveragePlanServiceEdit = Default + ".CoveragePlanServiceEdit";
            public const string CoveragePlanServiceDelete = Default + ".CoveragePlanServiceDelete";
        }
    }

    /// <summary>
    /// Every member answers a ResultDto, so a missing id can come back as a failure instead of a
    /// thrown exception.
    /// </summary>
    public interface IMasterdataCrudAppService<TDto, TGetListInput, TCreateUpdateDto>
    {
        Task<ResultDto<TDto>> GetAsync(Guid id);

        Task<ResultDto<PagedResultDto<TDto>>> GetListAsync(TGetListInput input);

        Task<ResultDto<TDto>> CreateAsync(TCreateUpdateDto input);

        Task<ResultDto<TDto>> UpdateAsync(Guid id, TCreateUpdateDto input);

        Task<ResultDto> DeleteAsync(Guid id);
    }

    public interface IMasterdataCrudExportAppService<TDto, TGetListInput, TCreateUpdateDto>
        : IMasterdataCrudAppService<TDto, TGetListInput, TCreateUpdateDto>
    {
        /// <summary>
        /// Takes the same list input type as GetListAsync.
        /// </summary>
        Task<IRemoteStreamContent> ExportAsync(TGetListInput input);
    }

    /// <summary>
    /// The CRUD members of the services that answer bare DTOs and throw for an unknown id.
    /// </summary>
    public interface IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>
    {
        Task<TDto> GetAsync(Guid id);

        Task<PagedResultDto<TDto>> GetListAsync(TGetListInput input);

        Task<TDto> CreateAsync(TCreateUpdateDto input);

        Task<TDto> UpdateAsync(Guid id, TCreateUpdateDto input);

        Task DeleteAsync(Guid id);
    }

    public class MasterdataApplicationContractsModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            // Registers MasterdataResource with "en" as its default culture.
            Configure<AbpLocalizationOptions>(options => options.Resources.Add<Localization.MasterdataResource>("en"));
        }
    }
}

namespace Melteria.Masterdata.Localization
{
    /// <summary>
    /// Empty type that serves only as the key naming the localization resource.
    /// </summary>
    public class MasterdataResource
    {
    }
}

namespace Melteria.Masterdata.BaseDto
{
    /// <summary>
    /// Adds a free-text filter to paging and sorting input; most entity list DTOs derive from it
    /// and add nothing.
    /// </summary>
    public class GetListInputDto : PagedAndSortedResultRequestDto
    {
        public string? Filter { get; set; }
    }
}

namespace Melteria.Masterdata.PagedResultToSelectTwo
{
    /// <summary>
    /// Id and display text pair for select boxes; the query extensions fill Text from the entity's
    /// Name.
    /// </summary>
    public class SelectTwoDto<T>
    {
        public T Id { get; set; }

        public string Text { get; set; }
    }

    public class PagedResultSelectDto<T>
    {
        /// <summary>
        /// Starts empty; TotalCount is set separately, and ToSelectPage makes it equal the list
        /// length.
        /// </summary>
        public List<T> Results { get; set; } = new();

        public long TotalCount { get; set; }
    }
}
