/*
 * Sets the Entity Framework migration rules for FlourMillDBContext: explicit migrations only, no
 * automatic data loss, and seeding adds nothing.
 */
using System.Data.Entity.Migrations;

namespace WebAPI.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<DAL.FlourMillDBContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            AutomaticMigrationDataLossAllowed = false;
            // Applied migrations are found in the history table by this key string, so changing it
            // makes earlier migrations look unapplied.
            ContextKey = "WebAPI.Models.FlourMillDBContext";
        }

        protected override void Seed(DAL.FlourMillDBContext context)
        {
        }
    }
}
