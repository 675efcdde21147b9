using System;
using System.Data.Entity;
using System.IO;
using System.Text.RegularExpressions;

namespace WebAPI.Models
{
    /// <summary>
    /// Creates the database from the model when it does not exist yet, then runs
    /// App_Data/Database.sql: the stored procedures and functions the code calls by name, the
    /// tables only hand-written SQL reads, and the seed rows. Registered for ApplicationDbContext
    /// in Web.config (entityFramework/contexts), so the site and the tests build the same database.
    /// </summary>
    public class DatabaseInitializer : CreateDatabaseIfNotExists<ApplicationDbContext>
    {
        protected override void Seed(ApplicationDbContext context)
        {
            string script = File.ReadAllText(ScriptPath());
            // Batches are separated by lines holding only GO, as in SQL Server tools; GO itself
            // is not T-SQL and is never sent.
            foreach (string batch in Regex.Split(script, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0)
                {
                    context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, batch);
                }
            }
        }

        /// <summary>App_Data/Database.sql under the application folder.</summary>
        private static string ScriptPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Database.sql");
        }
    }
}
