/*
 * Stores files with their bytes in the database and returns them for download. Both uploads and
 * CRUD saves normalize content type, content and size through OnSavingAsync.
 */
using Melteria.Masterdata.EntityFrameworkCore;

namespace Melteria.Masterdata.File;

public class FileAppService(MasterdataDbContext dbContext)
    : MasterdataCrudAppService<File, FileDto, FileGetListDto, CreateUpdateFileDto>(dbContext), IFileAppService
{
    public async Task<Tuple<FileDto, byte[]>> DownloadFile(Guid id)
    {
        var file = await Set.FindAsync(id) ?? throw new UserFriendlyException(NotFound<FileDto>(id).Message!);
        return Tuple.Create(await MapAsync(file), file.Content);
    }

    public async Task<FileUploadDto> Upload(IRemoteStreamContent streamContent)
    {
        var content = new MemoryStream();
        await streamContent.GetStream().CopyToAsync(content);
        var file = Set.Add(new File { Name = streamContent.FileName!, ContentType = streamContent.ContentType, Content = content.ToArray() }).Entity;
        // Upload does not go through ApplyAsync, so the hook is called here to fill Size before
        // saving.
        await OnSavingAsync(file);
        await DbContext.SaveChangesAsync();
        return MasterdataMapper.Map<FileUploadDto>(file);
    }

    protected override Task OnSavingAsync(File entity)
    {
        entity.ContentType ??= "application/octet-stream";
        entity.Content ??= [];
        // Size mirrors the stored bytes; for example, a 2048-byte upload records 2048.
        entity.Size = entity.Content.Length;
        return Task.CompletedTask;
    }
}
