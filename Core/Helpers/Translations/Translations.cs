namespace Core.Helpers.Translations
{
    public interface ITranslationsHelperBase { }
    public class TranslationsHelperBase : ITranslationsHelperBase { }
}
