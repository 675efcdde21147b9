/*
 * Defines the Entity Framework context for the Web API: a user type with branch and role fields,
 * and a context built on ASP.NET Identity's context that also exposes the business entity sets.
 * Every entity is mapped to stored procedures, the Identity tables and two others are given fixed
 * names, and several decimal columns get explicit precision. The context also serves Crystal
 * Reports logons. ConnectToSqlServer parses the configured connection string into static fields,
 * and ReportDatabaseLogin reads them. ConnectToSqlServer must therefore run first, or reports get
 * empty server and credential values.
 */
using Microsoft.AspNet.Identity.EntityFramework;
using BusinesEntities;
using System.Data.Entity;
using System.Configuration;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Data.Entity.Infrastructure;
using WebAPI.Controllers;
using System.Data.SqlClient;
using System.Web.Http;



namespace WebAPI.Models
{
    // You can add profile data for the user by adding more properties to your ApplicationUser class, please visit https://go.microsoft.com/fwlink/?LinkID=317594 to learn more.
    public class ApplicationUser : IdentityUser
    {
        /// <summary>
        /// Stored as extra columns of the User table, next to the Identity fields, because
        /// OnModelCreating maps ApplicationUser there.
        /// </summary>
        public int BranchId { get; set; }
        public string Role { get; set; }
    }

    /// <summary>
    /// Identity's user, role, claim and login sets come from the base class, and the business sets
    /// are declared below.
    /// </summary>
    public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
    {
        ApplicationUser applicationUser = new ApplicationUser();
        /// <summary>
        /// Read when each context is constructed; if the DefaultConnection entry is missing from
        /// configuration, the lookup returns null and construction throws.
        /// </summary>
        string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
        
        /// <summary>
        /// The name resolves to the DefaultConnection connection string, and throwIfV1Schema false
        /// skips the base class check for the older Identity schema.
        /// </summary>
        public ApplicationDbContext() : base("DefaultConnection", throwIfV1Schema: false) 
        {
            // Queries return plain entity instances rather than proxies, so navigation properties
            // are not lazy-loaded and stay empty unless included explicitly.
            this.Configuration.ProxyCreationEnabled = false;
        }
        /// <summary>
        /// Static, so one set of values is shared by every context instance in the process;
        /// whichever instance last ran ConnectToSqlServer sets them.
        /// </summary>
        public static string server, dbName, user, pass;
        public static bool winAuth;
        /// <summary>
        /// Splits the connection string into parts with SqlConnectionStringBuilder; a malformed
        /// string makes the builder throw before any field is assigned.
        /// </summary>
        public void ConnectToSqlServer()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            server = builder.DataSource;
            dbName = builder.InitialCatalog;
            user = builder.UserID;
            pass = builder.Password;
            winAuth = builder.IntegratedSecurity;

        }
        /// <summary>
        /// Returns the same report instance it was given. With integrated security it changes
        /// nothing, so the report keeps whatever connection it already carries.
        /// </summary>
        public ReportDocument ReportDatabaseLogin(ReportDocument rpt)
        {
            if (!winAuth)
            {
                TableLogOnInfos tableLogOnInfos = new TableLogOnInfos();
                TableLogOnInfo tableLogOnInfo = new TableLogOnInfo();
                ConnectionInfo connectionInfo = new ConnectionInfo();
                connectionInfo.ServerName = server;
                connectionInfo.DatabaseName = dbName;
                connectionInfo.UserID = user;
                connectionInfo.Password = pass;
                // Always false here, because this branch runs only when winAuth is false.
                connectionInfo.IntegratedSecurity = winAuth;
                tableLogOnInfo.ConnectionInfo = connectionInfo;
                // Each table in a Crystal report holds its own logon, so credentials are applied
                // table by table and then set again at report level.
                foreach (Table table in rpt.Database.Tables)
                {
                    table.ApplyLogOnInfo(tableLogOnInfo);
                }
                rpt.SetDatabaseLogon(user, pass, server, dbName);
            }
            return rpt;
        }
        /// <summary>
        /// The base call must come first so Identity's default mappings exist before the table
        /// renames below override them.
        /// </summary>
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // Configure generic convention
            modelBuilder.Types()
                .Configure(t => t.MapToStoredProcedures());
            // application's physical table names (but not column names).
            modelBuilder.Entity<ApplicationUser>().ToTable("User");
            // Identity's default table names are replaced with these singular ones, so the schema
            // must use the same names.
            modelBuilder.Entity<IdentityRole>().ToTable("Role");
            modelBuilder.Entity<IdentityUserRole>().ToTable("UserRole");
            modelBuilder.Entity<IdentityUserClaim>().ToTable("UserClaim");
            modelBuilder.Entity<IdentityUserLogin>().ToTable("UserLogin");
            modelBuilder.Entity<AccountConNo>().ToTable("AccountConNo");
            modelBuilder.Entity<Repairing>().ToTable("Repairing");

            // Duplicate tag numbers are rejected by the database when changes are saved, not when
            // entities are added to the context.
            modelBuilder.Entity<BusinesEntities.Stock>().HasIndex(u => u.TagNo).IsUnique();
            // The explicit HasPrecision calls that follow set the listed columns directly.
            modelBuilder.Conventions.Add(new DecimalPrecisionAttributeConvention());
            // Precision 16 with scale 3 allows 13 integer digits and three decimals, so 91.6667 is
            // stored as 91.667.
            modelBuilder.Entity<KaratMaster>().Property(x => x.StandredPurity).HasPrecision(16, 3);
            modelBuilder.Entity<RateMaster>().Property(x => x.ConvFact).HasPrecision(16, 3);
            modelBuilder.Entity<GoldDetail>().Property(x => x.Weight).HasPrecision(18, 3);
            // Scale 4 keeps one more decimal than Weight, so a pure weight of 9.1667 is stored as
            // it is, while Weight would hold 9.167.
            modelBuilder.Entity<GoldDetail>().Property(x => x.Pureweight).HasPrecision(18, 4);
            modelBuilder.Entity<GoldDetail>().Property(x => x.Kaat_Point).HasPrecision(18, 4);


        }
        /// <summary>
        /// Entity types without a table name set in OnModelCreating get their table name from EF's
        /// default conventions.
        /// </summary>
        public DbSet<BusinesEntities.SoftwareSetting> SoftwareSettings { get; set; }
        /// <summary>
        /// Declared virtual, so a derived context or test double can override these two sets.
        /// </summary>
        public virtual DbSet<MenuMaster> MenuMaster { get; set; }
        public virtual DbSet<UserPermission> UserPermissions { get; set; }
        public DbSet<login> Logins { get; set; }
        public DbSet<ChildAccount> ChildAccounts { get; set; }
        public DbSet<ContactNo> ContactNos { get; set; }
        public DbSet<HeadAccount> HeadAccounts { get; set; }
        public DbSet<ParentAccount> ParentAccounts { get; set; }
        public DbSet<AccountType> AccountTypes { get; set; }
        public DbSet<Shop> Shops { get; set; }
        public DbSet<AccountConNo> AccountConNos { get; set; }


        public DbSet<Country> Countries { get; set; }
        public DbSet<State> States { get; set; }
        public DbSet<City> Cities { get; set; }
        public DbSet<DefaultSetting> DefaultSettings { get; set; }
        public DbSet<Salery> Saleries { get; set; }
        public DbSet<Item> Items { get; set; }
        public DbSet<CurrencyType> CurrencyTypes { get; set; }
        public DbSet<KaratMaster> KaratMasters { get; set; }

        public DbSet<Design> Designs { get; set; }
        public DbSet<RateMaster> RateMasters { get; set; }
        public DbSet<CustomerCategoryMaster> CustomerCategoryMasters { get; set; }
        public DbSet<TypeMaster> TypeMasters { get; set; }
        public DbSet<AccountMaster> AccountMasters { get; set; }
        public DbSet<GoldRate> GoldRates { get; set; }
        public DbSet<DefulatTbl> DefulatTbls { get; set; }
        public DbSet<PurchaseDetailReturn> PurchaseDetailReturns { get; set; }

        public DbSet<PurchaseDetailDeleteLog> PurchaseDetailDeleteLogs { get; set; }
        public DbSet<PurchaseDetailEditLog> PurchaseDetailEditLogs { get; set; }
        public DbSet<PurchaseDetail> PurchaseDetails { get; set; }
        public DbSet<Purchase> Purchases { get; set; }
        public DbSet<WorkerDealing> WorkerDealings { get; set; }
        public DbSet<WorkerDealingDetail> WorkerDealingDetails { get; set; }
        public DbSet<WorkerDealingDetailEditLog> WorkerDealingDetailEditLogs { get; set; }
        public DbSet<WorkerDealingDetailDeleteLog> WorkerDealingDetailDeleteLogs { get; set; }
        public DbSet<WorkerStoneDetail> WorkerStoneDetails { get; set; }

        public DbSet<StonesType> StonesTypes { get; set; }
        public DbSet<StonesName> StonesNames { get; set; }
        public DbSet<StoneColor> StoneColors { get; set; }
        public DbSet<StoneCut> StoneCuts { get; set; }
        public DbSet<StoneClearity> StoneClearities { get; set; }
        public DbSet<PurchaseStoneDetail> PurchaseStoneDetails { get; set; }

        public DbSet<Sale> Sales { get; set; }
        public DbSet<SalesDetail> SalesDetails { get; set; }
        public DbSet<SalesStoneDetail> SalesStoneDetails { get; set; }
        public DbSet<SaleDetailEditLog> SaleDetailEditLogs { get; set; }
        public DbSet<SaleDetailDeleteLog> SaleDetailDeleteLogs { get; set; }
        public DbSet<SaleDetailReturn> SaleDetailReturns { get; set; }
        public DbSet<SaleSplitStoneDetail> SaleSplitStoneDetails { get; set; }
        public DbSet<SaleSplit> SaleSplits { get; set; }

        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderDetail> OrderDetails { get; set; }
        public DbSet<OrderDetailEditLog> OrderDetailEditLogs { get; set; }
        public DbSet<OrderDetailDeleteLog> OrderDetailDeleteLogs { get; set; }
        public DbSet<OrderStoneDetail> OrderStoneDetails { get; set; }

        /// <summary>
        /// Stock rows carry the unique TagNo index configured in OnModelCreating.
        /// </summary>
        public DbSet<Stock> Stocks { get; set; }
        public DbSet<StockEditLog> StockEditLogs { get; set; }
        public DbSet<StockDeleteLog> StockDeleteLogs { get; set; }
        public DbSet<DeletedStock> DeletedStocks { get; set; }
        public DbSet<DamagedStock> DamagedStocks { get; set; }


        public DbSet<StonesDetail> StoneDetails { get; set; }

        public DbSet<BankAccountHolder> BankAccountHolders { get; set; }
        public DbSet<PasaRate> PasaRates { get; set; }
        public DbSet<RattiMaster> RattiMasters { get; set; }
        public DbSet<SubItem> SubItems { get; set; }
        public DbSet<Voucher> Vouchers { get; set; }
        /// <summary>
        /// Weight, Pureweight and Kaat_Point on these rows use the precisions set in
        /// OnModelCreating.
        /// </summary>
        public DbSet<GoldDetail> GoldDetails { get; set; }
        public DbSet<ChequeDetail> ChequeDetails { get; set; }
        public DbSet<OnlineDetail> OnlineDetails { get; set; }
        public DbSet<CurrencyDetail> CurrencyDetails { get; set; }
        public DbSet<Bank> Banks { get; set; }
        public DbSet<Images> Images { get; set; }
        public DbSet<OrderImages> OrderImages { get; set; }
        public DbSet<Branch> Branchs { get; set; }

        /// <summary>
        /// Like every set above, inserts, updates and deletes for these entities go through the
        /// stored procedures set up by the convention in OnModelCreating.
        /// </summary>
        public DbSet<Scan> Scans { get; set; }
        public DbSet<ScanDetail> ScanDetails { get; set; }
        public DbSet<Sample> Samples { get; set; }
        public DbSet<SampleDetail> SampleDetails { get; set; }

        /// <summary>
        /// The set has the same name as its entity type, and its table is fixed as Repairing in
        /// OnModelCreating.
        /// </summary>
        public DbSet<Repairing> Repairing { get; set; }
        public DbSet<RepairingDetail> RepairingDetails { get; set; }
        public DbSet<StockTransfers> StockTransfers { get; set; }
        public DbSet<Galai> Galais { get; set; }
        public DbSet<FixWorkerValues> FixWorkerValues { get; set; }
    }
}
