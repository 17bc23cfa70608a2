/*
 * Generic CRUD over one entity set that answers ResultDto values, where a missing id becomes a
 * failure instead of an exception. Writes run ApplyAsync (copy the input, then the OnSavingAsync
 * hook), then SaveChangesAsync, then MapAsync. Reads pass through ApplyFilter and the list
 * MapAsync, which the single-entity MapAsync also uses.
 */
using System.Collections;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Text.Json;
using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using Volo.Abp.DependencyInjection;

namespace Melteria.Masterdata;

public abstract class MasterdataCrudAppService<TEntity, TDto, TGetListInput, TCreateUpdateDto>(MasterdataDbContext dbContext)
    : ITransientDependency
    where TEntity : MasterdataEntity, new()
    where TGetListInput : GetListInputDto
    where TCreateUpdateDto : notnull
{
    protected const string XlsxContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

    protected MasterdataDbContext DbContext { get; } = dbContext;

    protected DbSet<TEntity> Set => DbContext.Set<TEntity>();

    /// <summary>
    /// Dynamic LINQ sort string for listing, export and GetManyAsync; a service whose entity sorts
    /// differently overrides it.
    /// </summary>
    protected virtual string DefaultSorting => "Name";

    public virtual async Task<ResultDto<TDto>> GetAsync(Guid id)
    {
        var entity = await Set.FindAsync(id);
        return entity == null ? NotFound<TDto>(id) : ResultDto.Success(await MapAsync(entity));
    }

    public virtual async Task<ResultDto<PagedResultDto<TDto>>> GetListAsync(TGetListInput input)
    {
        return ResultDto.Success(await ApplyFilter(Set, input).ToPagedResultAsync(input, DefaultSorting, MapAsync));
    }

    public virtual Task<ResultDto<TDto>> CreateAsync(TCreateUpdateDto input)
    {
        // The entity is added before values are copied, so its entry is already Added when
        // OnSavingAsync runs.
        return SaveAsync(Set.Add(new TEntity()).Entity, input);
    }

    public virtual async Task<ResultDto<TDto>> UpdateAsync(Guid id, TCreateUpdateDto input)
    {
        var entity = await Set.FindAsync(id);
        return entity == null ? NotFound<TDto>(id) : await SaveAsync(entity, input);
    }

    public virtual async Task<ResultDto> DeleteAsync(Guid id)
    {
        var entity = await Set.FindAsync(id);
        if (entity == null)
        {
            return NotFound<TDto>(id);
        }

        Set.Remove(entity);
        await DbContext.SaveChangesAsync();
        return ResultDto.Success();
    }

    public virtual async Task<IRemoteStreamContent> ExportAsync(TGetListInput input)
    {
        // Export is unpaged and returns every filtered row, ordered by the input's Sorting or else
        // DefaultSorting.
        var entities = await ApplyFilter(Set, input).OrderBy(input.Sorting ?? DefaultSorting).ToListAsync();
        return await ToExcelAsync(await MapAsync(entities), typeof(TEntity).Name);
    }

    protected async Task<ResultDto<List<TDto>>> GetManyAsync(Expression<Func<TEntity, bool>> predicate)
    {
        return ResultDto.Success(await MapAsync(await Set.Where(predicate).OrderBy(DefaultSorting).ToListAsync()));
    }

    /// <summary>
    /// This maps straight through MasterdataMapper, so list MapAsync overrides do not apply to
    /// these DTOs.
    /// </summary>
    protected async Task<ResultDto<T>> FindAndMapAsync<T>(Guid id)
    {
        var entity = await Set.FindAsync(id);
        return entity == null ? NotFound<T>(id) : ResultDto.Success(MasterdataMapper.Map<T>(entity));
    }

    protected static async Task<IRemoteStreamContent> ToExcelAsync<TRow>(IEnumerable<TRow> rows, string name)
    {
        var properties = typeof(TRow).GetProperties();
        // Each row becomes a name-to-value dictionary. Non-string collections are written as JSON
        // text, so a list of two ids becomes one JSON array cell.
        var cells = rows.Select(row => properties.ToDictionary(p => p.Name,
            p => p.GetValue(row) is IEnumerable list and not string ? JsonSerializer.Serialize(list) : p.GetValue(row)));
        var stream = new MemoryStream();
        await stream.SaveAsAsync(cells);
        stream.Position = 0;
        return new RemoteStreamContent(stream, name + ".xlsx", XlsxContentType);
    }

    /// <summary>
    /// Adds one entity a row of the sheet, or none when a row has no name.
    /// </summary>
    protected async Task<ResultDto> ImportAsync<TRow>(IRemoteStreamContent sheet, Func<TRow, string?> getName)
        where TRow : class, new()
    {
        // MiniExcel reads the first sheet row as headers, so list index 0 is sheet row 2.
        var rows = (await sheet.GetStream().QueryAsync<TRow>()).ToList();
        var rowWithoutName = rows.FindIndex(row => string.IsNullOrWhiteSpace(getName(row)));
        if (rowWithoutName >= 0)
        {
            // For example, a blank name in the third data row gives index 2 and the message "Row
            // 4".
            return ResultDto.Failure($"Row {rowWithoutName + 2} has no name; nothing was imported.");
        }

        foreach (var row in rows)
        {
            await ApplyAsync(Set.Add(new TEntity()).Entity, row);
        }

        await DbContext.SaveChangesAsync();
        return ResultDto.Success();
    }

    protected virtual IQueryable<TEntity> ApplyFilter(IQueryable<TEntity> query, TGetListInput input)
    {
        // Name is reached by string because TEntity has no Name at compile time; an empty filter
        // returns everything.
        return query.Where(e => string.IsNullOrEmpty(input.Filter) || EF.Functions.Like(EF.Property<string>(e, "Name"), $"%{input.Filter}%"));
    }

    protected async Task<ResultDto<TDto>> SaveAsync(TEntity entity, object input)
    {
        await ApplyAsync(entity, input);
        await DbContext.SaveChangesAsync();
        return ResultDto.Success(await MapAsync(entity));
    }

    protected Task ApplyAsync(TEntity entity, object input)
    {
        // Input properties are copied onto same-named entity properties, and entity properties
        // with no counterpart keep their values.
        DbContext.Entry(entity).CurrentValues.SetValues(input);
        return OnSavingAsync(entity);
    }

    /// <summary>
    /// The hook runs after the copy and before SaveChangesAsync, so any changes it makes are saved
    /// with the entity.
    /// </summary>
    protected virtual Task OnSavingAsync(TEntity entity)
    {
        return Task.CompletedTask;
    }

    protected virtual Task<List<TDto>> MapAsync(List<TEntity> entities)
    {
        return Task.FromResult(entities.Select(MasterdataMapper.Map<TDto>).ToList());
    }

    protected async Task<TDto> MapAsync(TEntity entity)
    {
        // Routing through the list overload makes a subclass's batch mapping apply to single
        // entities too.
        return (await MapAsync([entity]))[0];
    }

    protected static ResultDto<T> NotFound<T>(Guid id)
    {
        // The message names the entity type rather than T; for example, "CoveragePlan <id> was not
        // found." even when mapping to another DTO.
        return ResultDto.Failure<T>($"{typeof(TEntity).Name} {id} was not found.");
    }
}
