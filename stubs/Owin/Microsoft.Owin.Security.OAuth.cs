// Stand-in for the NuGet package Microsoft.Owin.Security.OAuth (password-grant token endpoint and bearer authentication).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;

namespace Microsoft.Owin.Security.OAuth
{
    public static class OAuthDefaults
    {
        public const string AuthenticationType = "Bearer";
    }

    public class OAuthAuthorizationServerOptions
    {
        public PathString TokenEndpointPath { get; set; }
        public OAuthAuthorizationServerProvider Provider { get; set; }
        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);
        /// <summary>When false the token endpoint refuses requests that did not come over HTTPS.</summary>
        public bool AllowInsecureHttp { get; set; }
    }

    public class OAuthBearerAuthenticationOptions
    {
    }

    /// <summary>Base of the application's provider. By default nothing is validated, so the token
    /// endpoint answers with an error until the provider calls Validated.</summary>
    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.FromResult(0);
        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.FromResult(0);
    }

    public abstract class BaseValidatingContext
    {
        public bool IsValidated { get; private set; }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public bool Validated()
        {
            IsValidated = true;
            Error = ErrorDescription = null;
            return true;
        }
        public void SetError(string error, string errorDescription)
        {
            IsValidated = false;
            Error = error;
            ErrorDescription = errorDescription;
        }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        internal OAuthValidateClientAuthenticationContext() { }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingContext
    {
        internal OAuthGrantResourceOwnerCredentialsContext(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }
        public string UserName { get; }
        public string Password { get; }
        public ClaimsIdentity Identity { get; private set; }

        public bool Validated(ClaimsIdentity identity)
        {
            Identity = identity;
            return Validated();
        }
    }

    /// <summary>POST TokenEndpointPath with grant_type=password: asks the provider, then answers with a
    /// signed access token or a 400 error, and ends the request. Other requests go on.</summary>
    internal sealed class OAuthAuthorizationServerMiddleware
    {
        readonly OAuthAuthorizationServerOptions options;
        public OAuthAuthorizationServerMiddleware(OAuthAuthorizationServerOptions options) { this.options = options; }

        public async Task Invoke(IOwinContext context, Func<Task> next)
        {
            if (!context.Request.Path.Equals(options.TokenEndpointPath))
            {
                await next();
                return;
            }
            if (!options.AllowInsecureHttp && !context.Request.IsSecure)
            {
                WriteError(context, "invalid_request", "The token endpoint requires HTTPS.");
                return;
            }
            if (!string.Equals(context.Request.Method, "POST", StringComparison.OrdinalIgnoreCase))
            {
                WriteError(context, "invalid_request", "The token request must be a POST.");
                return;
            }
            var form = ((OwinContext)context).HttpContext.Request.Form;
            if (form["grant_type"] != "password")
            {
                WriteError(context, "unsupported_grant_type", null);
                return;
            }

            var client = new OAuthValidateClientAuthenticationContext();
            await options.Provider.ValidateClientAuthentication(client);
            if (!client.IsValidated)
            {
                WriteError(context, client.Error ?? "invalid_client", client.ErrorDescription);
                return;
            }

            var grant = new OAuthGrantResourceOwnerCredentialsContext(form["username"], form["password"]);
            await options.Provider.GrantResourceOwnerCredentials(grant);
            if (!grant.IsValidated || grant.Identity == null)
            {
                WriteError(context, grant.Error ?? "invalid_grant", grant.ErrorDescription);
                return;
            }

            var issued = DateTimeOffset.UtcNow;
            var json = "{"
                + JsonPair("access_token", AccessTokenFormat.Protect(grant.Identity, issued, issued + options.AccessTokenExpireTimeSpan)) + ","
                + JsonPair("token_type", "bearer") + ","
                + "\"expires_in\":" + ((long)options.AccessTokenExpireTimeSpan.TotalSeconds).ToString(CultureInfo.InvariantCulture) + "}";
            WriteJson(context, 200, json);
        }

        static string JsonPair(string key, string value) =>
            HttpUtility.JavaScriptStringEncode(key, true) + ":" + HttpUtility.JavaScriptStringEncode(value, true);

        static void WriteError(IOwinContext context, string error, string description)
        {
            var json = "{" + JsonPair("error", error) + (description == null ? "" : "," + JsonPair("error_description", description)) + "}";
            WriteJson(context, 400, json);
        }

        static void WriteJson(IOwinContext context, int status, string json)
        {
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json;charset=UTF-8";
            response.Headers.Set("Cache-Control", "no-cache");
            response.Headers.Set("Pragma", "no-cache");
            response.Headers.Set("Expires", "-1");
            response.Write(json);
        }
    }

    /// <summary>"Authorization: Bearer &lt;token&gt;" with a valid, unexpired token makes the token's identity the
    /// request's user. Anything else leaves the request anonymous. The request always goes on.</summary>
    internal static class OAuthBearerAuthenticationMiddleware
    {
        public static Task Invoke(IOwinContext context, Func<Task> next)
        {
            var header = context.Request.Headers.Get("Authorization");
            if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                var identity = AccessTokenFormat.Unprotect(header.Substring(7).Trim());
                if (identity != null)
                    context.Request.User = new ClaimsPrincipal(identity);
            }
            return next();
        }
    }

    /// <summary>Access token = base64url(payload) "." base64url(HMAC-SHA256(payload)). The payload holds the
    /// issue and expiry times, the identity's authentication type and its claims (type, value). The key is the hex
    /// validationKey of Web.config's &lt;machineKey&gt; when one is set explicitly, otherwise appSettings "TokenKey".</summary>
    internal static class AccessTokenFormat
    {
        static byte[] key;

        static byte[] Key => key ?? (key = ReadKey());

        static byte[] ReadKey()
        {
            var machineKey = WebConfigurationManager.GetSection("system.web/machineKey") as MachineKeySection;
            var hex = machineKey?.ValidationKey;
            if (!string.IsNullOrEmpty(hex) && hex.Length % 2 == 0 && hex.All(Uri.IsHexDigit))
                return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            var setting = ConfigurationManager.AppSettings["TokenKey"];
            if (!string.IsNullOrEmpty(setting))
                return Encoding.UTF8.GetBytes(setting);
            throw new ConfigurationErrorsException("No key to sign access tokens: set appSettings \"TokenKey\" or an explicit <machineKey validationKey=\"hex\">.");
        }

        public static string Protect(ClaimsIdentity identity, DateTimeOffset issued, DateTimeOffset expires)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                writer.Write(1); // format version
                writer.Write(issued.UtcTicks);
                writer.Write(expires.UtcTicks);
                writer.Write(identity.AuthenticationType ?? OAuthDefaults.AuthenticationType);
                var claims = identity.Claims.ToList();
                writer.Write(claims.Count);
                foreach (var claim in claims)
                {
                    writer.Write(claim.Type);
                    writer.Write(claim.Value);
                }
            }
            var payload = stream.ToArray();
            return Base64Url(payload) + "." + Base64Url(Sign(payload));
        }

        /// <summary>The identity carried by the token, or null when the token is malformed, forged or expired.</summary>
        public static ClaimsIdentity Unprotect(string token)
        {
            try
            {
                var parts = token.Split('.');
                if (parts.Length != 2) return null;
                var payload = FromBase64Url(parts[0]);
                var signature = FromBase64Url(parts[1]);
                var expected = Sign(payload);
                int diff = signature.Length ^ expected.Length;
                for (int i = 0; i < Math.Min(signature.Length, expected.Length); i++) diff |= signature[i] ^ expected[i];
                if (diff != 0) return null;

                using (var reader = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
                {
                    if (reader.ReadInt32() != 1) return null;
                    reader.ReadInt64(); // issued
                    if (new DateTime(reader.ReadInt64(), DateTimeKind.Utc) <= DateTime.UtcNow) return null;
                    var identity = new ClaimsIdentity(reader.ReadString());
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                        identity.AddClaim(new Claim(reader.ReadString(), reader.ReadString()));
                    return identity;
                }
            }
            catch (FormatException) { return null; }
            catch (EndOfStreamException) { return null; }
        }

        static byte[] Sign(byte[] payload)
        {
            using (var hmac = new HMACSHA256(Key)) return hmac.ComputeHash(payload);
        }

        static string Base64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static byte[] FromBase64Url(string text)
        {
            var s = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
        }
    }
}
