/*
 * Opens a fresh connection and channel for each request, declares the durable workflow queue, then
 * publishes the request as UTF-8 JSON through the default exchange, routed by the queue's name.
 */
using Core.Db.Models;
using Core.Helpers.General;
using RabbitMQ.Client;
using System.Text;

namespace Core.Helpers.QueueAccess
{
    /// <summary>
    /// Publishes workflow requests as persistent JSON messages on the durable workflow queue.
    /// </summary>
    public class WorkflowQueueWriter : IWorkflowQueueWriter
    {
        private readonly IRabbitMqConfig rabbitMqConfig;
        private readonly IJsonConverter jsonConverter;

        public WorkflowQueueWriter(IRabbitMqConfig rabbitMqConfig, IJsonConverter jsonConverter)
        {
            this.rabbitMqConfig = rabbitMqConfig;
            this.jsonConverter = jsonConverter;
        }

        public void QueueWorkflowRequest(WorkflowRequest request)
        {
            using (var connection = rabbitMqConfig.CreateConnection())
            using (var channel = connection.CreateModel())
            {
                // The queue is declared before publishing because the default exchange drops a
                // message routed to a queue that does not exist; the arguments must match every
                // other declaration of it, such as the test fixture's, or the broker closes the
                // channel.
                channel.QueueDeclare(rabbitMqConfig.RabbitMqWorkflowQueue, durable: true, exclusive: false, autoDelete: false);
                var properties = channel.CreateBasicProperties();
                properties.Persistent = true;
                channel.BasicPublish("", rabbitMqConfig.RabbitMqWorkflowQueue, properties,
                    Encoding.UTF8.GetBytes(jsonConverter.Serialize(request)));
            }
        }
    }
}
