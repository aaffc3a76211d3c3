/*
 * Two empty interfaces for Mongo searching, each with an empty implementing class.
 */
namespace Core.Helpers.Querying.Mongo
{
    public interface IMongoSearchHelpers { }
    public class MongoSearchHelpers : IMongoSearchHelpers { }
    public interface IMongoSearchOrderByCustomField { }
    public class MongoSearchOrderByCustomField : IMongoSearchOrderByCustomField { }
}
