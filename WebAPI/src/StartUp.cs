/*
 * Configures the OWIN pipeline, registered through the OwinStartup assembly attribute. Requests
 * pass through an allow-all CORS policy, then a middleware that redirects crawler requests to a
 * prerender service, then an OAuth token server and bearer-token authentication. After the
 * pipeline is built, the database context is asked to connect. Registration order is the order
 * requests flow, so CORS and the crawler redirect act before authentication.
 */
using Owin;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Cors;
using WebAPI.Models;

[assembly: Microsoft.Owin.OwinStartup(typeof(WebAPI.Startup))]
namespace WebAPI
{
    using Owin;
    using System;
    using System.Web.Cors;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public class Startup
    {
        /// <summary>
        /// Used only for the connection call at the end of Configuration.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();
        public void Configuration(IAppBuilder app)
        {
            var myProvider = new CorsPolicyProvider
            {
                PolicyResolver = context =>
                {
                    // A fresh policy per request that allows any origin, method and header.
                    var policy = new CorsPolicy();
                    policy.AllowAnyOrigin = true;
                    policy.AllowAnyMethod = true;
                    policy.AllowAnyHeader = true;

                    return Task.FromResult(policy);
                }
            };

            // Now we need to chain it to the pipeline
            app.UseCors(new Microsoft.Owin.Cors.CorsOptions
            {
                PolicyProvider = myProvider
            });

            //setup prerender
            app.Use(async (context, next) =>
            
            {
                var userAgent = context.Request.Headers.Get("User-Agent");
                // Lower-casing makes the match case-insensitive; a missing User-Agent header
                // passes the request on.
                if (userAgent != null && userAgent.ToLower().Contains("googlebot"))
                {
                    var url = "https://service.prerender.io/";
                    var currentURl = context.Request.Uri.AbsoluteUri;
                    var prerenderToken = "PRERENDER_TOKEN";
                    // The target is the service URL, then the full current URL, then a token query
                    // parameter; next is not invoked, so later middleware never runs for this
                    // request.
                    context.Response.Redirect(url + currentURl + "?token=" + prerenderToken);
                }
                else
                {
                    await next.Invoke();
                }
            });


            // Tokens are issued at /token, stay valid for 30 days, and the endpoint refuses plain
            // HTTP.
            var OAuthOptions = new Microsoft.Owin.Security.OAuth.OAuthAuthorizationServerOptions()
            {
                TokenEndpointPath = new Microsoft.Owin.PathString("/token"),
                Provider = new ApplicationOAuthProvider(),
                AccessTokenExpireTimeSpan = TimeSpan.FromDays(30),
                AllowInsecureHttp = false
            };
            app.UseOAuthAuthorizationServer(OAuthOptions);
            // Reads bearer tokens on later requests so callers authenticated at /token are
            // recognised.
            app.UseOAuthBearerAuthentication(new Microsoft.Owin.Security.OAuth.OAuthBearerAuthenticationOptions());
            db.ConnectToSqlServer();

        }

    }
}
