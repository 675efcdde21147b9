// Stand-in for the NuGet package Microsoft.AspNet.Identity.Core (GetUserId, DefaultAuthenticationTypes, RoleManager).
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;

namespace Microsoft.AspNet.Identity
{
    public static class IdentityExtensions
    {
        /// <summary>The value of the identity's NameIdentifier claim (the user's Id), or null.</summary>
        public static string GetUserId(this IIdentity identity)
        {
            if (identity == null) throw new ArgumentNullException(nameof(identity));
            return (identity as ClaimsIdentity)?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        }
    }

    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
        public const string ExternalCookie = "ExternalCookie";
        public const string ExternalBearer = "ExternalBearer";
    }

    public interface IQueryableRoleStore<TRole> where TRole : class
    {
        IQueryable<TRole> Roles { get; }
    }

    public class RoleManager<TRole> where TRole : class
    {
        readonly IQueryableRoleStore<TRole> store;

        public RoleManager(IQueryableRoleStore<TRole> store)
        {
            this.store = store ?? throw new ArgumentNullException(nameof(store));
        }

        public IQueryable<TRole> Roles => store.Roles;
    }
}

namespace Microsoft.AspNet.Identity.Owin
{
    // Imported by controllers (StocksController.AddStock.cs, StocksController.TagLists.cs) but none of its members are used.
    internal static class NamespaceMarker { }
}
