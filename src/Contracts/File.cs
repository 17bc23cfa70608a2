/*
 * Defines the stored-file contract: the common CRUD members plus download and upload.
 */
namespace Melteria.Masterdata.File;

public interface IFileAppService : IMasterdataCrudAppService<FileDto, FileGetListDto, CreateUpdateFileDto>
{
    /// <summary>
    /// Answers the file's metadata paired with its raw bytes.
    /// </summary>
    Task<Tuple<FileDto, byte[]>> DownloadFile(Guid id);

    Task<FileUploadDto> Upload(IRemoteStreamContent streamContent);
}

public class FileDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string ContentType { get; set; }

    public long Size { get; set; }
}

public class FileUploadDto : FileDto
{
}

public class FileGetListDto : GetListInputDto
{
}

public class CreateUpdateFileDto
{
    [Required]
    public string Name { get; set; }

    public string? ContentType { get; set; }

    /// <summary>
    /// Content and content type are optional on write, while the read DTO reports a size instead of
    /// the bytes.
    /// </summary>
    public byte[]? Content { get; set; }
}
