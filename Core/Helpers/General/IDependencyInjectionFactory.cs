/*
 * Resolves a service by type; the tests' empty version returns default every time.
 */
namespace Core.Helpers.General
{
    public interface IDependencyInjectionFactory
    {
        T GetService<T>();
    }
}
