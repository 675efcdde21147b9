// Stand-in for the NuGet package Microsoft.Owin.Security (AuthenticationTicket, AuthenticationProperties, IAuthenticationManager).
using System;
using System.Collections.Generic;
using System.Security.Claims;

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

    public class AuthenticationProperties
    {
        /// <summary>Extra values; the token endpoint adds those whose key does not start with "." to its JSON answer.</summary>
        public IDictionary<string, string> Dictionary { get; } = new Dictionary<string, string>(StringComparer.Ordinal);
        public DateTimeOffset? IssuedUtc { get; set; }
        public DateTimeOffset? ExpiresUtc { get; set; }
    }

    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }
        public ClaimsIdentity Identity { get; }
        public AuthenticationProperties Properties { get; }
    }
}
