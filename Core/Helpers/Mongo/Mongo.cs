/*
 * Six interface-and-class pairs for Mongo handling, every one of them empty; each class implements
 * only the interface declared just before it and declares nothing more.
 */
namespace Core.Helpers.Mongo
{
    public interface IMongoItemHandler { }
    public class MongoItemHandler : IMongoItemHandler { }
    public interface IMongoFactory { }
    public class MongoFactory : IMongoFactory { }
    public interface IMongoPersonHandler { }
    public class MongoPersonHandler : IMongoPersonHandler { }
    public interface IMongoCaseHandler { }
    public class MongoCaseHandler : IMongoCaseHandler { }
    public interface IMongoSequenceHandler { }
    public class MongoSequenceHandler : IMongoSequenceHandler { }
    public interface IMongoFieldRulesSettingsManager { }
    public class MongoFieldRulesSettingsManager : IMongoFieldRulesSettingsManager { }
}
