/*
 * Implements the bare-DTO interface explicitly on top of the inherited methods. Each interface
 * member awaits the matching ResultDto-returning method and passes the result through Ensure, so
 * interface callers get either the payload or an exception.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata;

/// <summary>
/// A CRUD service whose contract answers bare DTOs: a failed result becomes a user-friendly exception.
/// </summary>
public abstract class BareCrudAppService<TEntity, TDto, TGetListInput, TCreateUpdateDto>(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<TEntity, TDto, TGetListInput, TCreateUpdateDto>(dbContext),
        IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>
    where TEntity : MasterdataEntity, new()
    where TGetListInput : GetListInputDto
    where TCreateUpdateDto : notnull
{
    /// <summary>
    /// This calls the public virtual GetAsync, so an override in a derived service is what the
    /// interface returns.
    /// </summary>
    async Task<TDto> IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>.GetAsync(Guid id)
    {
        return Ensure(await GetAsync(id)).Data!;
    }

    async Task<PagedResultDto<TDto>> IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>.GetListAsync(TGetListInput input)
    {
        return Ensure(await GetListAsync(input)).Data!;
    }

    async Task<TDto> IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>.CreateAsync(TCreateUpdateDto input)
    {
        return Ensure(await CreateAsync(input)).Data!;
    }

    async Task<TDto> IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>.UpdateAsync(Guid id, TCreateUpdateDto input)
    {
        return Ensure(await UpdateAsync(id, input)).Data!;
    }

    async Task IMasterdataBareCrudAppService<TDto, TGetListInput, TCreateUpdateDto>.DeleteAsync(Guid id)
    {
        Ensure(await DeleteAsync(id));
    }

    /// <summary>
    /// A successful result is returned unchanged and a failed one throws with its Message; for
    /// example, a missing id surfaces as the "... was not found." text.
    /// </summary>
    protected static TResult Ensure<TResult>(TResult result)
        where TResult : ResultDto
    {
        return result.IsSuccess ? result : throw new UserFriendlyException(result.Message!);
    }
}
