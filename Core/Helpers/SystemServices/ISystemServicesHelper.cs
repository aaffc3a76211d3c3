/*
 * Starts a recurring heartbeat that records when the named service last responded.
 */
namespace Core.Helpers.SystemServices
{
    public interface ISystemServicesHelper
    {
        void SetupLastResponseTimeUpdater(SystemServiceName systemServiceName);
    }
}
