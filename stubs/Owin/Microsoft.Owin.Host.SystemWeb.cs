// Stand-in for the NuGet package Microsoft.Owin.Host.SystemWeb (runs the OWIN middleware chain inside the System.Web pipeline).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Compilation;
using Microsoft.Owin;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>
    /// Register in Web.config (system.web/httpModules for Mono, system.webServer/modules for IIS).
    /// On first use it finds [assembly: OwinStartup(typeof(X))], creates X and calls X.Configuration(app)
    /// once. Then, at PostAuthenticateRequest of every request, it runs the middleware in the order they
    /// were added. The last middleware's next() lets the request go on into System.Web (Web API, MVC,
    /// pages); a middleware that does not call next() ends the request with what it wrote.
    /// </summary>
    public sealed class OwinHttpModule : IHttpModule
    {
        static readonly object startLock = new object();
        static List<Func<IOwinContext, Func<Task>, Task>> middleware;

        public void Init(HttpApplication application)
        {
            EnsureStarted();
            application.PostAuthenticateRequest += (sender, e) => Run(application);
        }

        public void Dispose() { }

        static void EnsureStarted()
        {
            lock (startLock)
            {
                if (middleware != null) return;
                var assemblies = BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                    .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();
                var attribute = assemblies.SelectMany(a => a.GetCustomAttributes<OwinStartupAttribute>()).FirstOrDefault()
                    ?? throw new InvalidOperationException("No assembly has [assembly: Microsoft.Owin.OwinStartup(typeof(...))].");
                var builder = new AppBuilder();
                var startup = Activator.CreateInstance(attribute.StartupType);
                var configuration = attribute.StartupType.GetMethod("Configuration", new[] { typeof(IAppBuilder) })
                    ?? throw new MissingMethodException(attribute.StartupType.FullName, "Configuration(IAppBuilder)");
                configuration.Invoke(startup, new object[] { builder });
                middleware = builder.Middleware;
            }
        }

        static void Run(HttpApplication application)
        {
            var context = OwinContext.For(new HttpContextWrapper(application.Context));
            bool reachedEnd = false;
            Func<int, Task> step = null;
            step = i =>
            {
                if (i < middleware.Count) return middleware[i](context, () => step(i + 1));
                reachedEnd = true;
                return Task.FromResult(0);
            };

            // The chain runs on the request thread; without a synchronization context, continuations of
            // truly asynchronous work resume on pool threads instead of waiting for this blocked thread.
            var saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try { step(0).GetAwaiter().GetResult(); }
            finally { SynchronizationContext.SetSynchronizationContext(saved); }

            if (context.Request.User != null) Thread.CurrentPrincipal = context.Request.User;
            if (!reachedEnd) application.CompleteRequest();
        }
    }

    internal sealed class AppBuilder : IAppBuilder
    {
        public List<Func<IOwinContext, Func<Task>, Task>> Middleware { get; } = new List<Func<IOwinContext, Func<Task>, Task>>();

        public IAppBuilder Use(Func<IOwinContext, Func<Task>, Task> middleware)
        {
            Middleware.Add(middleware);
            return this;
        }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContext context) => OwinContext.For(new HttpContextWrapper(context));
    }
}
