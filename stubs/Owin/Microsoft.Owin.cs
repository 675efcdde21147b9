// Stand-in for the NuGet package Microsoft.Owin (context, request, response, PathString, OwinStartupAttribute) over System.Web.
using System;
using System.Security.Principal;
using System.Threading;
using System.Web;
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    /// <summary>Names the class whose <c>Configuration(IAppBuilder)</c> builds the middleware chain.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType) { StartupType = startupType; }
        public Type StartupType { get; }
    }

    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        IAuthenticationManager Authentication { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        PathString Path { get; }
        Uri Uri { get; }
        bool IsSecure { get; }
        IHeaderDictionary Headers { get; }
        IPrincipal User { get; set; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        string ContentType { get; set; }
        IHeaderDictionary Headers { get; }
        void Redirect(string location);
        void Write(string text);
    }

    public interface IHeaderDictionary
    {
        /// <summary>The header's value, or null when it is absent.</summary>
        string Get(string key);
        void Set(string key, string value);
    }

    /// <summary>A request path relative to the application root ("/token"); compared without case.</summary>
    public struct PathString : IEquatable<PathString>
    {
        public PathString(string value) { Value = value; }
        public string Value { get; }
        public bool Equals(PathString other) => string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => obj is PathString p && Equals(p);
        public override int GetHashCode() => Value == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Value);
        public override string ToString() => Value ?? string.Empty;
    }

    /// <summary>The OWIN view of one System.Web request; one instance per request (kept in HttpContext.Items).</summary>
    public class OwinContext : IOwinContext
    {
        internal const string ItemsKey = "owin.Context";

        internal OwinContext(HttpContextBase httpContext)
        {
            HttpContext = httpContext;
            Request = new OwinRequest(httpContext);
            Response = new OwinResponse(httpContext.Response);
            Authentication = new AuthenticationManager();
        }

        internal HttpContextBase HttpContext { get; }
        public IOwinRequest Request { get; }
        public IOwinResponse Response { get; }
        public IAuthenticationManager Authentication { get; }

        internal static OwinContext For(HttpContextBase httpContext)
        {
            if (!(httpContext.Items[ItemsKey] is OwinContext context))
                httpContext.Items[ItemsKey] = context = new OwinContext(httpContext);
            return context;
        }
    }

    internal sealed class OwinRequest : IOwinRequest
    {
        readonly HttpContextBase http;
        public OwinRequest(HttpContextBase http)
        {
            this.http = http;
            Headers = new HeaderDictionary(k => http.Request.Headers[k], (k, v) => throw new NotSupportedException("Request headers are read-only."));
        }

        public string Method => http.Request.HttpMethod;
        // "~/token" -> "/token"
        public PathString Path => new PathString(http.Request.AppRelativeCurrentExecutionFilePath.Substring(1) + http.Request.PathInfo);
        public bool IsSecure => http.Request.IsSecureConnection;
        public Uri Uri => http.Request.Url;
        public IHeaderDictionary Headers { get; }

        /// <summary>Setting the user makes it the principal of the request for System.Web, Web API and MVC.</summary>
        public IPrincipal User
        {
            get => http.User;
            set { http.User = value; Thread.CurrentPrincipal = value; }
        }
    }

    internal sealed class OwinResponse : IOwinResponse
    {
        readonly HttpResponseBase response;
        public OwinResponse(HttpResponseBase response)
        {
            this.response = response;
            Headers = new HeaderDictionary(k => response.Headers[k], (k, v) => response.AppendHeader(k, v));
        }

        public int StatusCode { get => response.StatusCode; set => response.StatusCode = value; }
        public string ContentType { get => response.ContentType; set => response.ContentType = value; }
        public IHeaderDictionary Headers { get; }
        public void Redirect(string location)
        {
            response.StatusCode = 302;
            response.RedirectLocation = location;
        }
        public void Write(string text) => response.Write(text);
    }

    internal sealed class HeaderDictionary : IHeaderDictionary
    {
        readonly Func<string, string> get;
        readonly Action<string, string> set;
        public HeaderDictionary(Func<string, string> get, Action<string, string> set) { this.get = get; this.set = set; }
        public string Get(string key) => get(key);
        public void Set(string key, string value) => set(key, value);
    }
}
