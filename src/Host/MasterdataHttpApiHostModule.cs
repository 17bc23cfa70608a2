/*
 * ABP host module that registers a SQLite context and the stub sign-in. The context uses the
 * Masterdata connection string, or a local Masterdata.db file when that is absent. At start-up it
 * creates the database and schema if they are absent, seeds modality groups, then synchronizes
 * local users.
 */
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;

namespace Melteria.Masterdata;

[DependsOn(typeof(MasterdataHttpApiModule))]
public class MasterdataHttpApiHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<MasterdataDbContext>((services, options) => options.UseSqlite(
            services.GetRequiredService<IConfiguration>().GetConnectionString("Masterdata") ?? "Data Source=Masterdata.db"));
        context.Services.AddStubIdentity();
        context.Services.AddHttpContextAccessor();
    }

    public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<MasterdataDbContext>();
        await dbContext.Database.EnsureCreatedAsync();

        var modalityGroups = dbContext.Set<ModalityGroup.ModalityGroup>();
        // Seeds only while the table is empty, so restarts add no duplicates; a missing
        // Masterdata:ModalityGroups section seeds nothing, so the check repeats at the next start.
        if (!await modalityGroups.AnyAsync())
        {
            var names = scope.ServiceProvider.GetRequiredService<IConfiguration>().GetSection("Masterdata:ModalityGroups").Get<string[]>() ?? [];
            modalityGroups.AddRange(names.Select(name => new ModalityGroup.ModalityGroup { Name = name }));
            await dbContext.SaveChangesAsync();
        }

        await scope.ServiceProvider.GetRequiredService<LocalUser.LocalUserSynchronizer>().SynchronizeAsync();
    }
}
