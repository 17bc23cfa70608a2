/*
 * Defines read-only lookups over local users: a paged user list, a paged action log, and select
 * sources for performing physicians, responsible sales and request handlers. The paged lists come
 * back unwrapped, while the select sources use the result wrapper.
 */
namespace Melteria.Masterdata.LocalUser;

public interface ILocalUserLookupAppService
{
    Task<PagedResultDto<LocalUserDto>> GetLocalUsersListAsync(LocalUserGetListDto input);

    Task<PagedResultDto<LocalUserLogDto>> GetLocalUserLogListAsync(LocalUserLogGetListDto input);

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPerformingPhysicianForAutoCompleteAsync(string term);

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPerformingPhysicianSelectTwoListAsync();

    /// <summary>
    /// Ids only, unlike the select list above, which pairs each id with a name.
    /// </summary>
    Task<ResultDto<List<Guid>>> GetPerformingPhysicianUserIdListAsync();

    Task<ResultDto<List<SelectTwoDto<Guid>>>> GetResponsibleSalesSelectTwoListAsync();

    Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetRequestHandlersUsersForAutoCompleteAsync(string term);
}

public class LocalUserDto : EntityDto<Guid>
{
    public string UserName { get; set; }

    public string? Name { get; set; }

    public string? Surname { get; set; }

    public string? Email { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// Roles are held as names, while branches are held as ids.
    /// </summary>
    public List<string> Roles { get; set; }

    public List<Guid> BranchIds { get; set; }
}

public class LocalUserGetListDto : GetListInputDto
{
}

public class LocalUserLogDto : EntityDto<Guid>
{
    public Guid UserId { get; set; }

    public string UserName { get; set; }

    public string Action { get; set; }

    public DateTime CreationTime { get; set; }
}

public class LocalUserLogGetListDto : GetListInputDto
{
}
