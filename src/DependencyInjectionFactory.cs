/*
 * Resolves services from the shared DepInj provider; an unregistered type yields null.
 */
using Core.Helpers.General;
using Microsoft.Extensions.DependencyInjection;

namespace ItemMassUpdateToESService
{
    public class DependencyInjectionFactory : IDependencyInjectionFactory
    {
        public T GetService<T>()
        {
            return DepInj.ServiceProvider.GetService<T>();
        }
    }
}
