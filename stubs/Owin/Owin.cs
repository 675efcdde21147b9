// Stand-in for the NuGet package Owin (namespace Owin: IAppBuilder and the UseCors/UseOAuth* extensions).
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Security.OAuth;

namespace Owin
{
    /// <summary>Collects the middleware of the application. Each middleware here is a
    /// <c>Func&lt;IOwinContext, Func&lt;Task&gt;, Task&gt;</c>; <c>next</c> runs the rest of the chain.</summary>
    public interface IAppBuilder
    {
        IAppBuilder Use(Func<IOwinContext, Func<Task>, Task> middleware);
    }

    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(new CorsMiddleware(options).Invoke);
        }
    }

    public static class OAuthAuthorizationServerExtensions
    {
        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            return app.Use(new OAuthAuthorizationServerMiddleware(options).Invoke);
        }
    }

    public static class OAuthBearerAuthenticationExtensions
    {
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            return app.Use(OAuthBearerAuthenticationMiddleware.Invoke);
        }
    }
}
