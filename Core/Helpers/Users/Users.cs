namespace Core.Helpers.Users
{
    public interface IUserHelper { }
    public class UserHelper : IUserHelper { }
}
