/*
 * EF Core context that uses reflection to put every concrete MasterdataEntity subclass in its own
 * assembly into the model, so a new entity class needs no DbSet or registration. Any
 * List<WorkingHourDto> property is stored as a JSON string through one converter.
 */
using System.Text.Json;
using Melteria.Masterdata.Branch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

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

    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Registered as a convention, so Branch and Room working hours both convert without
        // per-entity setup; one Monday 08–16 entry becomes
        // [{"Day":1,"From":"08:00:00","To":"16:00:00"}].
        configurationBuilder.Properties<List<WorkingHourDto>>().HaveConversion<WorkingHoursConverter>();
    }

    private class WorkingHoursConverter() : ValueConverter<List<WorkingHourDto>, string>(
        hours => JsonSerializer.Serialize(hours, (JsonSerializerOptions?)null),
        json => JsonSerializer.Deserialize<List<WorkingHourDto>>(json, (JsonSerializerOptions?)null)!);
}
