/*
 * An empty interface and a class implementing it, with no members.
 */
namespace Core.Helpers.ElasticSearch
{
    public interface IDataCachItemEs { }
    public class DataCachItemEs : IDataCachItemEs { }
}
