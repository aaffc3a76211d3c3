/*
 * Queues one workflow request; WorkflowQueueWriter publishes it to the workflow queue.
 */
using Core.Db.Models;

namespace Core.Helpers.QueueAccess
{
    public interface IWorkflowQueueWriter
    {
        void QueueWorkflowRequest(WorkflowRequest request);
    }
}
