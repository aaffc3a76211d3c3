/*
 * Empty interface-and-class pairs, with no members or behaviour of their own.
 */
namespace Core.Helpers.AutoDispo
{
    public interface IAutoDispoQueueWriter { }
    public class AutoDispoQueueWriter : IAutoDispoQueueWriter { }
    public interface IAutoDispoHelper { }
    public class AutoDispoHelper : IAutoDispoHelper { }
}
