/*
 * Two cache strategies and a data cache, all empty classes over empty interfaces.
 */
namespace Core.Helpers.General
{
    public interface ICacheStrategy { }
    public class DistributedDataCacheStrategy : ICacheStrategy { }
    public class SingleServerMemoryCacheStrategy : ICacheStrategy { }
    public interface IDataCache { }
    public class DataCache : IDataCache { }
}
