namespace Сore.Helpers.Tags
{
    public interface ITagHelper { }
    public class TagHelper : ITagHelper { }
    public class TagViewModelConverter { }
}
