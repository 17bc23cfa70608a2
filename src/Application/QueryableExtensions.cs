/*
 * Turns entity queries into the shapes the services answer with. The paging forms count, sort by a
 * dynamic string and cut one page. The select forms give id and name pairs sorted by name, either
 * as a list or wrapped as a page.
 */
using System.Linq.Dynamic.Core;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public static class QueryableExtensions
{
    public static async Task<PagedResultDto<TDto>> ToPagedResultAsync<TEntity, TDto>(this IQueryable<TEntity> query,
        PagedAndSortedResultRequestDto input, string defaultSorting, Func<List<TEntity>, Task<List<TDto>>> mapAsync)
    {
        // The count runs on the unpaged query, so it reports every matching row and not just those
        // on the page.
        var totalCount = await query.LongCountAsync();
        // For example, SkipCount 20 and MaxResultCount 10 return rows 21 to 30 of the sorted
        // result.
        var entities = await query.OrderBy(input.Sorting ?? defaultSorting)
            .Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        return new PagedResultDto<TDto>(totalCount, await mapAsync(entities));
    }

    public static Task<PagedResultDto<TDto>> ToPagedResultAsync<TEntity, TDto>(this IQueryable<TEntity> query,
        PagedAndSortedResultRequestDto input, string defaultSorting)
        where TEntity : class
    {
        // Each entity is mapped synchronously and the list is wrapped in a completed task to fit
        // the general overload.
        return query.ToPagedResultAsync(input, defaultSorting, entities => Task.FromResult(entities.Select(MasterdataMapper.Map<TDto>).ToList()));
    }

    public static async Task<ResultDto<List<SelectTwoDto<Guid>>>> ToSelectTwoListAsync<TEntity>(this IQueryable<TEntity> query)
        where TEntity : NamedEntity
    {
        return ResultDto.Success(await query.OrderBy(e => e.Name)
            .Select(e => new SelectTwoDto<Guid> { Id = e.Id, Text = e.Name })
            .ToListAsync());
    }

    public static async Task<ResultDto<PagedResultSelectDto<SelectTwoDto<Guid>>>> ToSelectTwoPageAsync<TEntity>(this IQueryable<TEntity> query)
        where TEntity : NamedEntity
    {
        // Data is never null here, because the list form always builds a success result around a
        // list.
        return (await query.ToSelectTwoListAsync()).Data!.ToSelectPage();
    }

    public static ResultDto<PagedResultSelectDto<T>> ToSelectPage<T>(this List<T> results)
    {
        // TotalCount equals the list length, since nothing is cut off.
        return ResultDto.Success(new PagedResultSelectDto<T> { Results = results, TotalCount = results.Count });
    }
}
