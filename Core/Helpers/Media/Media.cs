/*
 * Two empty interfaces, each implemented by an empty class of its own.
 */
namespace Core.Helpers.Media
{
    public interface IMediaHelper { }
    public class MediaHelper : IMediaHelper { }
    public interface ISharedMediaHelper { }
    public class SharedMediaHelper : ISharedMediaHelper { }
}
