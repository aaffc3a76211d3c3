/*
 * An interface with no members, so any class may implement it.
 */
namespace Core.Helpers.QueueAccess
{
    public interface IRabbitMqESConfig { }
}
