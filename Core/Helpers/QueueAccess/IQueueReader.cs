using System.Threading.Tasks;

namespace Core.Helpers.QueueAccess
{
    public interface IQueueReader
    {
        /// <summary>
        /// Handles one message body; throws when the message fails.
        /// </summary>
        Task ProcessMessage(string message);
    }
}
