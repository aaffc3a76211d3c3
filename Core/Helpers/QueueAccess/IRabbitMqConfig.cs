/*
 * Reads the broker's host, port and credentials from settings and turns them into a RabbitMQ
 * connection through a CreateConnection extension, which ServiceMainEntry calls once each time it
 * starts.
 */
using RabbitMQ.Client;

namespace Core.Helpers.QueueAccess
{
    public interface IRabbitMqConfig
    {
        string RabbitMqHostName { get; }
        int RabbitMqPort { get; }
        string RabbitMqUsername { get; }
        string RabbitMqPassword { get; }
        string RabbitMqWorkflowQueue { get; }
    }

    public static class RabbitMqConfigExtensions
    {
        /// <summary>
        /// The one place a broker connection is made from the settings; its consumers are async.
        /// </summary>
        public static IConnection CreateConnection(this IRabbitMqConfig config)
        {
            // Async dispatch is on because ServiceMainEntry's subscribers are
            // AsyncEventingBasicConsumer instances, which need this mode.
            return new ConnectionFactory
            {
                HostName = config.RabbitMqHostName,
                Port = config.RabbitMqPort,
                UserName = config.RabbitMqUsername,
                Password = config.RabbitMqPassword,
                DispatchConsumersAsync = true
            }.CreateConnection();
        }
    }
}
