/*
 * Three empty interfaces, each implemented by the empty class directly below it; nothing here
 * declares a member.
 */
namespace Core.Helpers.Permissions
{
    public interface IPermissionsHelper { }
    public class PermissionsHelper : IPermissionsHelper { }
    public interface ICaseLevelPermissionsHelper { }
    public class CaseLevelPermissionsHelper : ICaseLevelPermissionsHelper { }
    public interface IDataVisibilityHelper { }
    public class DataVisibilityHelper : IDataVisibilityHelper { }
}
