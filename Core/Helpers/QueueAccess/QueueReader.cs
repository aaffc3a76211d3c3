using Core.ESServices.Shared;
using Core.Helpers.General;
using Microsoft.Extensions.Logging;
using Serilog.Context;
using System;
using System.Threading.Tasks;

namespace Core.Helpers.QueueAccess
{
    /// <summary>
    /// Turns a message body into T and hands it to Execute, logging the service name with every
    /// entry; a failure is logged and rethrown, so the message fails.
    /// </summary>
    public abstract class QueueReader<T> : IQueueReader
    {
        private readonly IServiceAppSettings serviceAppSettings;
        private readonly IJsonConverter jsonConverter;
        private readonly ILogger<IQueueReader> logger;

        protected QueueReader(IServiceAppSettings serviceAppSettings, IJsonConverter jsonConverter, ILogger<IQueueReader> logger)
        {
            this.serviceAppSettings = serviceAppSettings;
            this.jsonConverter = jsonConverter;
            this.logger = logger;
        }

        public async Task ProcessMessage(string message)
        {
            using (LogContext.PushProperty("ServiceName", serviceAppSettings.ServiceName))
            {
                try
                {
                    await Execute(jsonConverter.Deserialize<T>(message));
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, $"{typeof(T).Name} failed: {ex.Message}");
                    throw;
                }
            }
        }

        protected abstract Task Execute(T data);
    }
}
