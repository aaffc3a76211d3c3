/*
 * An interface with no members, so it constrains nothing that implements it.
 */
namespace Core.Db.Mongo
{
    public interface IMongoConfig { }
}
