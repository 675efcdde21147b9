/*
 * Configures Entity Framework migrations for the application's context: only explicit migration
 * classes change the schema, and seeding adds no data.
 */
namespace WebAPI.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    internal sealed class Configuration : DbMigrationsConfiguration<WebAPI.Models.ApplicationDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(WebAPI.Models.ApplicationDbContext context)
        {
        }
    }
}
