namespace Melteria.Masterdata.File;

public class File : NamedEntity
{
    public string ContentType { get; set; } = "application/octet-stream";

    public long Size { get; set; }

    public byte[] Content { get; set; } = [];
}
