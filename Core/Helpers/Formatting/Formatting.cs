/*
 * Empty formatting interfaces and the classes that implement them; the two item helpers implement
 * the generic IEntityExtendedFormattingHelper<T>, one for ItemHistoryMongo and one for
 * ItemViewModel. No type here declares a member.
 */
using Core.Db.Models;

namespace Core.Helpers.Formatting
{
    public interface IDateFormattingHelper { }
    public class DateFormattingHelper : IDateFormattingHelper { }
    public interface IUserFormattingHelper { }
    public class UserFormattingHelper : IUserFormattingHelper { }
    public interface IPersonFormattingHelper { }
    public class PersonFormattingHelper : IPersonFormattingHelper { }
    public interface IEntityExtendedFormattingHelper<T> { }
    public class ItemHistoryFormattingHelper : IEntityExtendedFormattingHelper<ItemHistoryMongo> { }
    public class ItemFormattingHelper : IEntityExtendedFormattingHelper<ItemViewModel> { }
}
