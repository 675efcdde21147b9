using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin.Security.OAuth;
using WebAPI.Models;

namespace WebAPI
{
    /// <summary>
    /// Token endpoint logic (StartUp.cs: /token, password grant). The caller is the single-page front
    /// end, which sends no client id, so every client is accepted; the user name and password are
    /// checked against the User table (BCrypt hash in PasswordHash).
    /// </summary>
    public class ApplicationOAuthProvider : OAuthAuthorizationServerProvider
    {
        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            context.Validated();
            return Task.FromResult(0);
        }

        /// <summary>
        /// The issued identity carries the user's Id as NameIdentifier (read back by
        /// User.Identity.GetUserId() in the controllers).
        /// </summary>
        public override Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            using (var db = new ApplicationDbContext())
            {
                var user = db.Users.FirstOrDefault(u => u.UserName == context.UserName);
                if (user == null || !BCrypt.Net.BCrypt.Verify(context.Password, user.PasswordHash))
                {
                    context.SetError("invalid_grant", "The user name or password is incorrect.");
                    return Task.FromResult(0);
                }

                var identity = new ClaimsIdentity(OAuthDefaults.AuthenticationType);
                identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, user.Id));
                context.Validated(identity);
            }
            return Task.FromResult(0);
        }
    }
}

// Six controllers import this namespace (the provider's conventional home) without using anything
// from it; the provider itself is in namespace WebAPI so that StartUp.cs finds it.
namespace WebAPI.Providers
{
}
