/*
 * Two empty interfaces, one of them implemented by an equally empty class.
 */
namespace Core.Helpers.Files
{
    public interface IAWSConfig { }
    public interface IMediaStorageFileHelper { }
    public class MediaStorageFileHelper : IMediaStorageFileHelper { }
}
