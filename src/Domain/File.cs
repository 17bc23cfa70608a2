/*
 * Named file entity whose raw bytes are kept on the entity itself.
 */
namespace Melteria.Masterdata.File;

public class File : NamedEntity
{
    public string ContentType { get; set; }

    public long Size { get; set; }

    public byte[] Content { get; set; }
}
