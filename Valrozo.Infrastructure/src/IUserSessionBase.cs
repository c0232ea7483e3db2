/*
 * Declares a session object that exposes a read-only UserInfo value.
 */
namespace Valrozo.Infrastructure
{
    public interface IUserSessionBase
    {
        UserInfo UserInfo { get; }
    }
}
