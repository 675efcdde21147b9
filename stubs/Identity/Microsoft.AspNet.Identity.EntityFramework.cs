// Stand-in for the NuGet package Microsoft.AspNet.Identity.EntityFramework (Identity entities, IdentityDbContext, RoleStore).
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Annotations;
using System.Linq;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser
    {
        public IdentityUser() { Id = Guid.NewGuid().ToString(); }
        public virtual string Id { get; set; }
        public virtual string UserName { get; set; }
        /// <summary>BCrypt hash of the password (checked by the application's OAuth provider).</summary>
        public virtual string PasswordHash { get; set; }
    }

    public class IdentityRole
    {
        public IdentityRole() { Id = Guid.NewGuid().ToString(); }
        public virtual string Id { get; set; }
        public virtual string Name { get; set; }
    }

    public class IdentityUserRole
    {
        public virtual string UserId { get; set; }
        public virtual string RoleId { get; set; }
    }

    public class IdentityUserClaim
    {
        public virtual int Id { get; set; }
        public virtual string UserId { get; set; }
        public virtual string ClaimType { get; set; }
        public virtual string ClaimValue { get; set; }
    }

    public class IdentityUserLogin
    {
        public virtual string LoginProvider { get; set; }
        public virtual string ProviderKey { get; set; }
        public virtual string UserId { get; set; }
    }

    /// <summary>EF6 context holding the users and roles (tables AspNetUsers, AspNetRoles, AspNetUserRoles,
    /// AspNetUserClaims, AspNetUserLogins unless a derived context renames them).</summary>
    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        public IdentityDbContext(string nameOrConnectionString, bool throwIfV1Schema) : base(nameOrConnectionString)
        {
        }

        public virtual IDbSet<TUser> Users { get; set; }
        public virtual IDbSet<IdentityRole> Roles { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            if (modelBuilder == null) throw new ArgumentNullException(nameof(modelBuilder));

            var users = modelBuilder.Entity<TUser>().ToTable("AspNetUsers");
            users.Property(u => u.UserName).IsRequired().HasMaxLength(256)
                .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("UserNameIndex") { IsUnique = true }));

            var roles = modelBuilder.Entity<IdentityRole>().ToTable("AspNetRoles");
            roles.Property(r => r.Name).IsRequired().HasMaxLength(256)
                .HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute("RoleNameIndex") { IsUnique = true }));

            modelBuilder.Entity<IdentityUserRole>().HasKey(r => new { r.UserId, r.RoleId }).ToTable("AspNetUserRoles");
            modelBuilder.Entity<IdentityUserClaim>().ToTable("AspNetUserClaims");
            modelBuilder.Entity<IdentityUserLogin>().HasKey(l => new { l.LoginProvider, l.ProviderKey, l.UserId }).ToTable("AspNetUserLogins");
        }
    }

    public class RoleStore<TRole> : IQueryableRoleStore<TRole> where TRole : IdentityRole
    {
        readonly DbContext context;

        public RoleStore(DbContext context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public IQueryable<TRole> Roles => context.Set<TRole>();
    }
}
