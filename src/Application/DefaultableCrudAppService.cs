using Melteria.Masterdata.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata;

/// <summary>
/// A CRUD service of a feature with one default entry: saving one as default clears the others.
/// </summary>
public abstract class DefaultableCrudAppService<TEntity, TDto, TGetListInput, TCreateUpdateDto>(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<TEntity, TDto, TGetListInput, TCreateUpdateDto>(dbContext)
    where TEntity : NamedEntity, IHasDefault, new()
    where TGetListInput : GetListInputDto
    where TCreateUpdateDto : notnull
{
    protected override async Task OnSavingAsync(TEntity entity)
    {
        if (entity.IsDefault)
        {
            foreach (var other in await Set.Where(e => e.IsDefault && e.Id != entity.Id).ToListAsync())
            {
                other.IsDefault = false;
            }
        }
    }

    protected Task<Guid> GetDefaultIdAsync()
    {
        return Set.Where(e => e.IsDefault).Select(e => e.Id).FirstOrDefaultAsync();
    }
}
