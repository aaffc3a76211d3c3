/*
 * Starts a pool of queue subscribers built from a reader factory, and stops them.
 */
using Core.Helpers.QueueAccess;
using System;

namespace Core.ESServices.Shared
{
    public interface IServiceMainEntry
    {
        void Start(int numberOfSubscribers, Func<IQueueReader> readerFactory, string queue, string failExchange);
        void Stop();
    }
}
