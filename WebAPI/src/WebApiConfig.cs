/*
 * Sets up Web API routing, with attribute routes first and then the api/{controller}/{id}
 * convention. It requires authorization on every action and makes the JSON serializer skip
 * reference loops.
 */
using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace WebAPI
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            // Applies globally, so each API action needs an authenticated caller unless it opts
            // out with AllowAnonymous.
            config.Filters.Add(new AuthorizeAttribute());
            // A property that points back to an object already being serialized is omitted instead
            // of causing an exception.
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
        }
    }
}
