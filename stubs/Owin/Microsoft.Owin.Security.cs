// Stand-in for the NuGet package Microsoft.Owin.Security (IAuthenticationManager).
namespace Microsoft.Owin.Security
{
    public interface IAuthenticationManager
    {
        void SignOut(params string[] authenticationTypes);
    }

    /// <summary>Sign-in state lives only in the self-contained bearer token the client holds; there is no
    /// cookie or server-side session to clear, so signing out has nothing to revoke here (as with Katana
    /// when only bearer authentication is registered).</summary>
    internal sealed class AuthenticationManager : IAuthenticationManager
    {
        public void SignOut(params string[] authenticationTypes) { }
    }
}
