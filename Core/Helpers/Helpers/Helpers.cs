/*
 * Seven interface-and-class pairs, each class implementing the interface declared just before it;
 * every type here is empty, so an instance of any class offers only the members of object.
 */
namespace Core.Helpers.Helpers
{
    public interface IPropUtils { }
    public class PropUtils : IPropUtils { }
    public interface IDateTimeHelper { }
    public class DateTimeHelper : IDateTimeHelper { }
    public interface IAddressHelper { }
    public class AddressHelper : IAddressHelper { }
    public interface ICaseHelper { }
    public class CaseHelper : ICaseHelper { }
    public interface IItemHelper { }
    public class ItemHelper : IItemHelper { }
    public interface IItemHistoryHelper { }
    public class ItemHistoryHelper : IItemHistoryHelper { }
    public interface IItemDispositionHistoryHelper { }
    public class ItemDispositionHistoryHelper : IItemDispositionHistoryHelper { }
}
