// Stand-in for the NuGet packages Microsoft.Owin.Cors (CorsOptions, UseCors middleware) and Microsoft.AspNet.Cors (System.Web.Cors: CorsPolicy, CorsPolicyProvider).
using System;
using System.Threading.Tasks;
using System.Web.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public CorsPolicyProvider PolicyProvider { get; set; }
    }

    /// <summary>Requests with an Origin header get the CORS headers the policy allows. A preflight (OPTIONS with
    /// Access-Control-Request-Method) is answered here and ends the request: 200 with the headers when
    /// the origin is allowed, 400 otherwise.</summary>
    internal sealed class CorsMiddleware
    {
        readonly CorsOptions options;
        public CorsMiddleware(CorsOptions options) { this.options = options; }

        public async Task Invoke(IOwinContext context, Func<Task> next)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.Headers.Get("Origin") == null)
            {
                await next();
                return;
            }
            var policy = options.PolicyProvider == null ? null : await options.PolicyProvider.GetCorsPolicyAsync(request);
            bool allowed = policy != null && policy.AllowAnyOrigin;
            var requestedMethod = request.Headers.Get("Access-Control-Request-Method");
            bool preflight = string.Equals(request.Method, "OPTIONS", StringComparison.OrdinalIgnoreCase) && requestedMethod != null;

            if (allowed)
                response.Headers.Set("Access-Control-Allow-Origin", "*");
            if (!preflight)
            {
                await next();
                return;
            }
            if (!allowed || !policy.AllowAnyMethod)
            {
                response.StatusCode = 400;
                return;
            }
            response.StatusCode = 200;
            response.Headers.Set("Access-Control-Allow-Methods", requestedMethod);
            var requestedHeaders = request.Headers.Get("Access-Control-Request-Headers");
            if (policy.AllowAnyHeader && !string.IsNullOrEmpty(requestedHeaders))
                response.Headers.Set("Access-Control-Allow-Headers", requestedHeaders);
        }
    }
}

namespace System.Web.Cors
{
    public class CorsPolicy
    {
        public bool AllowAnyOrigin { get; set; }
        public bool AllowAnyMethod { get; set; }
        public bool AllowAnyHeader { get; set; }
    }

    /// <summary>Gives the policy for a request through <see cref="PolicyResolver"/>.</summary>
    public class CorsPolicyProvider
    {
        public Func<Microsoft.Owin.IOwinRequest, Task<CorsPolicy>> PolicyResolver { get; set; }

        public virtual Task<CorsPolicy> GetCorsPolicyAsync(Microsoft.Owin.IOwinRequest request) =>
            PolicyResolver == null ? Task.FromResult<CorsPolicy>(null) : PolicyResolver(request);
    }
}
