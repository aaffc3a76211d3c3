/*
 * An empty interface and its empty implementing class, with no members.
 */
namespace Core.Helpers.Enums
{
    public interface IItemStatusList { }
    public class ItemStatusList : IItemStatusList { }
}
