/*
 * Gives QueueReader the service name it pushes into every log entry's context.
 */
namespace Core.ESServices.Shared
{
    public interface IServiceAppSettings
    {
        string ServiceName { get; }
    }
}
