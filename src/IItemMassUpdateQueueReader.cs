using Core.Helpers.QueueAccess;

namespace ItemMassUpdateToESService
{
    public interface IItemMassUpdateQueueReader : IQueueReader
    {
    }

    public interface IItemMassUpdateCustomFormQueueReader : IQueueReader
    {
    }
}
