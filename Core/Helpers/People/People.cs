/*
 * An empty interface with its empty class, plus two empty converter classes.
 */
namespace Core.Helpers.People
{
    public interface IPersonHelper { }
    public class PersonHelper : IPersonHelper { }
    public class MongoPersonToESConverter { }
    public class PeopleViewModelMongoConverter { }
}
