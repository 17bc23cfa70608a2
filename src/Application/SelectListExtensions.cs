using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

public static class SelectListExtensions
{
    public static async Task<ResultDto<List<SelectTwoDto<Guid>>>> ToSelectTwoListAsync<TEntity>(this IQueryable<TEntity> query)
        where TEntity : NamedEntity
    {
        return ResultDto.Success(await query.OrderBy(e => e.Name)
            .Select(e => new SelectTwoDto<Guid> { Id = e.Id, Text = e.Name })
            .ToListAsync());
    }
}
