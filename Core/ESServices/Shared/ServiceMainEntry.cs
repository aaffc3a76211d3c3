using Core.Helpers.QueueAccess;
using Microsoft.Extensions.Logging;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Generic;
using System.Text;

namespace Core.ESServices.Shared
{
    /// <summary>
    /// A pool of subscribers on one queue. Each has its own channel and reader and takes one
    /// message at a time; a message whose reader fails is dead-lettered to the fail exchange.
    /// </summary>
    public class ServiceMainEntry : IServiceMainEntry
    {
        private readonly IRabbitMqConfig rabbitMqConfig;
        private readonly ILogger<ServiceMainEntry> logger;
        private IConnection connection;

        public ServiceMainEntry(IRabbitMqConfig rabbitMqConfig, ILogger<ServiceMainEntry> logger)
        {
            this.rabbitMqConfig = rabbitMqConfig;
            this.logger = logger;
        }

        public void Start(int numberOfSubscribers, Func<IQueueReader> readerFactory, string queue, string failExchange)
        {
            connection = rabbitMqConfig.CreateConnection();
            using (var setup = connection.CreateModel())
            {
                setup.ExchangeDeclare(failExchange, ExchangeType.Fanout, durable: true);
                setup.QueueDeclare(queue, durable: true, exclusive: false, autoDelete: false,
                    arguments: new Dictionary<string, object> { ["x-dead-letter-exchange"] = failExchange });
            }
            for (var i = 0; i < numberOfSubscribers; i++)
            {
                var channel = connection.CreateModel();
                // One unacknowledged message per channel, so a reader never holds two at once.
                channel.BasicQos(0, 1, false);

                var reader = readerFactory();
                var consumer = new AsyncEventingBasicConsumer(channel);
                consumer.Received += async (sender, delivery) =>
                {
                    try
                    {
                        await reader.ProcessMessage(Encoding.UTF8.GetString(delivery.Body.Span));
                        channel.BasicAck(delivery.DeliveryTag, false);
                    }
                    catch (Exception)
                    {
                        // The reader has logged the failure; without requeue the queue
                        // dead-letters the message to the fail exchange.
                        channel.BasicNack(delivery.DeliveryTag, false, false);
                    }
                };
                channel.BasicConsume(queue, false, consumer);
            }
            logger.LogInformation($"Started {numberOfSubscribers} subscribers on {queue}");
        }

        public void Stop()
        {
            // Closing the connection closes every subscriber's channel with it.
            connection?.Close();
        }
    }
}
