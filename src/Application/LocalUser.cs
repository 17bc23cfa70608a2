/*
 * Keeps and reads a local copy of identity users. The lookup service pages users and logs and
 * builds role-based select lists. The synchronizer pulls users from the identity feed, copies
 * their values onto tracked rows and logs each insert or change, then saves everything in one
 * call.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;

namespace Melteria.Masterdata.LocalUser;

public class LocalUserLookupAppService(MasterdataDbContext dbContext) : ILocalUserLookupAppService, ITransientDependency
{
    private IQueryable<LocalUser> Users => dbContext.Set<LocalUser>();

    public Task<PagedResultDto<LocalUserDto>> GetLocalUsersListAsync(LocalUserGetListDto input)
    {
        // An empty filter matches every user; otherwise Name must contain it, and paging falls
        // back to Name ordering.
        return Users.Where(u => string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(u.Name, $"%{input.Filter}%"))
            .ToPagedResultAsync<LocalUser, LocalUserDto>(input, nameof(LocalUser.Name));
    }

    public Task<PagedResultDto<LocalUserLogDto>> GetLocalUserLogListAsync(LocalUserLogGetListDto input)
    {
        return dbContext.Set<LocalUserLog>().Where(l => string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(l.UserName, $"%{input.Filter}%"))
            .ToPagedResultAsync<LocalUserLog, LocalUserLogDto>(input, "CreationTime desc");
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetPerformingPhysicianForAutoCompleteAsync(string term)
    {
        return AutoCompleteAsync("PerformingPhysician", term);
    }

    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetPerformingPhysicianSelectTwoListAsync()
    {
        return ResultDto.Success(await ToSelectTwo(InRole("PerformingPhysician")).ToListAsync());
    }

    public async Task<ResultDto<List<Guid>>> GetPerformingPhysicianUserIdListAsync()
    {
        return ResultDto.Success(await InRole("PerformingPhysician").Select(u => u.Id).ToListAsync());
    }

    public async Task<ResultDto<List<SelectTwoDto<Guid>>>> GetResponsibleSalesSelectTwoListAsync()
    {
        return ResultDto.Success(await ToSelectTwo(InRole("ResponsibleSales")).ToListAsync());
    }

    public Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> GetRequestHandlersUsersForAutoCompleteAsync(string term)
    {
        return AutoCompleteAsync("RequestHandler", term);
    }

    private IQueryable<LocalUser> InRole(string role)
    {
        // Only active users whose Roles contain the exact role string qualify.
        return Users.Where(u => u.IsActive && u.Roles.Contains(role));
    }

    private static IQueryable<SelectTwoDto<Guid>> ToSelectTwo(IQueryable<LocalUser> users)
    {
        // Users are sorted by Name, then Surname, and the text joins the two with a single space.
        return users.OrderBy(u => u.Name).ThenBy(u => u.Surname)
            .Select(u => new SelectTwoDto<Guid> { Id = u.Id, Text = u.Name + " " + u.Surname });
    }

    private async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> AutoCompleteAsync(string role, string term)
    {
        // The term is matched against UserName, Name or Surname; every match is loaded, then
        // wrapped as a select page in memory.
        var users = InRole(role).Where(u => string.IsNullOrEmpty(term) ||
            EF.Functions.Like(u.UserName, $"%{term}%") || EF.Functions.Like(u.Name, $"%{term}%") || EF.Functions.Like(u.Surname, $"%{term}%"));
        return (await ToSelectTwo(users).ToListAsync()).ToSelectPage();
    }
}

/// <summary>
/// Brings the identity service's users into this module: inserts new ones, updates changed ones and
/// logs each insert and change.
/// </summary>
public class LocalUserSynchronizer(MasterdataDbContext dbContext, IIdentityUserFeed identityUsers) : ITransientDependency
{
    public async Task SynchronizeAsync()
    {
        foreach (var identityUser in await identityUsers.GetUsersAsync())
        {
            // FindAsync checks tracked entities first, so a duplicate id in the feed reuses the
            // row added earlier in this loop.
            var user = await dbContext.Set<LocalUser>().FindAsync(identityUser.Id)
                ?? dbContext.Add(new LocalUser { Id = identityUser.Id }).Entity;
            var entry = dbContext.Entry(user);
            // SetValues copies same-named properties and marks only those whose value differs, so
            // an unchanged user stays Unchanged and gets no log.
            entry.CurrentValues.SetValues(identityUser);
            // For example, a feed of three users (one new, one renamed, one identical) yields a
            // Created log, an Updated log and nothing for the third.
            if (entry.State is EntityState.Added or EntityState.Modified)
            {
                dbContext.Add(new LocalUserLog
                {
                    UserId = user.Id,
                    UserName = user.UserName,
                    Action = entry.State == EntityState.Added ? "Created" : "Updated",
                    CreationTime = DateTime.UtcNow
                });
            }
        }

        // Users absent from the feed are left in place, and users and logs commit together in this
        // single save.
        await dbContext.SaveChangesAsync();
    }
}
