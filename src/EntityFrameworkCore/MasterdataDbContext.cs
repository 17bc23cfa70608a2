using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.EntityFrameworkCore;

public class MasterdataDbContext(DbContextOptions<MasterdataDbContext> options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        var entityTypes = typeof(MasterdataDbContext).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MasterdataEntity)) && !t.IsAbstract);
        foreach (var entityType in entityTypes)
        {
            modelBuilder.Entity(entityType);
        }
    }
}
