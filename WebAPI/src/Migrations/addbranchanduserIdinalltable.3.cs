/*
 * Adds four tracking columns (CreatedUserId, ModifiedUserId, CreatedBranchId and ModifiedBranchId)
 * to each of seventeen tables in the dbo schema, and removes them again on rollback. Entity
 * Framework's migration runner calls Up when moving the database forward past this migration and
 * Down when moving back before it. Each method only queues schema operations, which the provider
 * turns into ALTER TABLE statements. The two Created columns are non-nullable integers, while the
 * two Modified columns are nullable strings. No keys, indexes or data updates are involved, so the
 * tables stay independent of one another.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Queues sixty-eight AddColumn calls, four per table, always in the order CreatedUserId,
        /// ModifiedUserId, CreatedBranchId, ModifiedBranchId. The lambda in each call builds the
        /// column model. c.Int(nullable: false) forbids NULL, and c.String() with no arguments
        /// leaves the column nullable with no length limit. Any table added here needs its four
        /// matching DropColumn calls in Down, or a rollback leaves those columns behind.
        /// </summary>
        public override void Up()
        {
            // The column is NOT NULL with no default given, so rows that already exist still need
            // a value. With the SQL Server provider, the migration generator supplies the int
            // type's default of 0. Every row already present therefore reads as created by user 0
            // until something writes a real id.
            AddColumn("dbo.tbl_Account", "CreatedUserId", c => c.Int(nullable: false));
            // A bare c.String() column accepts NULL, so existing rows get NULL here, and rows that
            // are never modified can keep it empty.
            AddColumn("dbo.tbl_Account", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Account", "CreatedBranchId", c => c.Int(nullable: false));
            // The branch columns follow the same split as the user columns: Created is a required
            // int and Modified is optional text. Entity properties mapped to these columns must
            // keep these types and nullability. Any change there shows up as a new migration that
            // alters these columns.
            AddColumn("dbo.tbl_Account", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_AccountingDates", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_AccountingDates", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_AccountingDates", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_AccountingDates", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_Application", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Application", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Application", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Application", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_Customers", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Customers", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Customers", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Customers", "ModifiedBranchId", c => c.String());
            // tbl_Branches also receives a CreatedBranchId, so each branch row stores a branch id
            // of its own. No foreign key is declared, so any integer is accepted, including the
            // default 0 on existing rows.
            AddColumn("dbo.tbl_Branches", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Branches", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Branches", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Branches", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_Charges", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Charges", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Charges", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Charges", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_CompanySettings", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_CompanySettings", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_CompanySettings", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_CompanySettings", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_DayEnd", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_DayEnd", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_DayEnd", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_DayEnd", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_EmployeeInfo", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_EmployeeInfo", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_EmployeeInfo", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_EmployeeInfo", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_Landingchart", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Landingchart", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Landingchart", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Landingchart", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_RepaymentHistory", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_RepaymentHistory", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_RepaymentHistory", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_RepaymentHistory", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_Role", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Role", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Role", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Role", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_SavingsAccountTransactions", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_SavingsAccountTransactions", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_SavingsAccountTransactions", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_SavingsAccountTransactions", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_tenant", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_tenant", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_tenant", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_tenant", "ModifiedBranchId", c => c.String());
            // tbl_Users gains a CreatedUserId with no foreign key back to its own rows, so the
            // database does not check the stored value against existing users.
            AddColumn("dbo.tbl_Users", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Users", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_Users", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_Users", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_UserPermissions", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_UserPermissions", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_UserPermissions", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_UserPermissions", "ModifiedBranchId", c => c.String());
            AddColumn("dbo.tbl_YearEnd", "CreatedUserId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_YearEnd", "ModifiedUserId", c => c.String());
            AddColumn("dbo.tbl_YearEnd", "CreatedBranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tbl_YearEnd", "ModifiedBranchId", c => c.String());
        }
        
        /// <summary>
        /// Reverses Up by dropping all sixty-eight columns. It walks the tables from last to first
        /// and, within each table, drops the columns in reverse of the order they were added. None
        /// of the columns has an index or key, so no dependency forces this order; mirroring Up
        /// keeps the two methods easy to compare line by line. Dropping discards every stored user
        /// and branch id. If the migration is rolled back and reapplied, the Created columns start
        /// again at the generator's default and the Modified columns start at NULL.
        /// </summary>
        public override void Down()
        {
            // Starts from tbl_YearEnd, the last table handled in Up, so the teardown runs in exact
            // reverse of the build-up.
            DropColumn("dbo.tbl_YearEnd", "ModifiedBranchId");
            DropColumn("dbo.tbl_YearEnd", "CreatedBranchId");
            DropColumn("dbo.tbl_YearEnd", "ModifiedUserId");
            DropColumn("dbo.tbl_YearEnd", "CreatedUserId");
            DropColumn("dbo.tbl_UserPermissions", "ModifiedBranchId");
            DropColumn("dbo.tbl_UserPermissions", "CreatedBranchId");
            DropColumn("dbo.tbl_UserPermissions", "ModifiedUserId");
            DropColumn("dbo.tbl_UserPermissions", "CreatedUserId");
            DropColumn("dbo.tbl_Users", "ModifiedBranchId");
            DropColumn("dbo.tbl_Users", "CreatedBranchId");
            DropColumn("dbo.tbl_Users", "ModifiedUserId");
            DropColumn("dbo.tbl_Users", "CreatedUserId");
            DropColumn("dbo.tbl_tenant", "ModifiedBranchId");
            DropColumn("dbo.tbl_tenant", "CreatedBranchId");
            DropColumn("dbo.tbl_tenant", "ModifiedUserId");
            DropColumn("dbo.tbl_tenant", "CreatedUserId");
            DropColumn("dbo.tbl_SavingsAccountTransactions", "ModifiedBranchId");
            DropColumn("dbo.tbl_SavingsAccountTransactions", "CreatedBranchId");
            DropColumn("dbo.tbl_SavingsAccountTransactions", "ModifiedUserId");
            DropColumn("dbo.tbl_SavingsAccountTransactions", "CreatedUserId");
            DropColumn("dbo.tbl_Role", "ModifiedBranchId");
            DropColumn("dbo.tbl_Role", "CreatedBranchId");
            DropColumn("dbo.tbl_Role", "ModifiedUserId");
            DropColumn("dbo.tbl_Role", "CreatedUserId");
            DropColumn("dbo.tbl_RepaymentHistory", "ModifiedBranchId");
            DropColumn("dbo.tbl_RepaymentHistory", "CreatedBranchId");
            DropColumn("dbo.tbl_RepaymentHistory", "ModifiedUserId");
            DropColumn("dbo.tbl_RepaymentHistory", "CreatedUserId");
            DropColumn("dbo.tbl_Landingchart", "ModifiedBranchId");
            DropColumn("dbo.tbl_Landingchart", "CreatedBranchId");
            DropColumn("dbo.tbl_Landingchart", "ModifiedUserId");
            DropColumn("dbo.tbl_Landingchart", "CreatedUserId");
            DropColumn("dbo.tbl_EmployeeInfo", "ModifiedBranchId");
            DropColumn("dbo.tbl_EmployeeInfo", "CreatedBranchId");
            DropColumn("dbo.tbl_EmployeeInfo", "ModifiedUserId");
            DropColumn("dbo.tbl_EmployeeInfo", "CreatedUserId");
            DropColumn("dbo.tbl_DayEnd", "ModifiedBranchId");
            DropColumn("dbo.tbl_DayEnd", "CreatedBranchId");
            DropColumn("dbo.tbl_DayEnd", "ModifiedUserId");
            DropColumn("dbo.tbl_DayEnd", "CreatedUserId");
            DropColumn("dbo.tbl_CompanySettings", "ModifiedBranchId");
            DropColumn("dbo.tbl_CompanySettings", "CreatedBranchId");
            DropColumn("dbo.tbl_CompanySettings", "ModifiedUserId");
            DropColumn("dbo.tbl_CompanySettings", "CreatedUserId");
            DropColumn("dbo.tbl_Charges", "ModifiedBranchId");
            DropColumn("dbo.tbl_Charges", "CreatedBranchId");
            DropColumn("dbo.tbl_Charges", "ModifiedUserId");
            DropColumn("dbo.tbl_Charges", "CreatedUserId");
            DropColumn("dbo.tbl_Branches", "ModifiedBranchId");
            DropColumn("dbo.tbl_Branches", "CreatedBranchId");
            DropColumn("dbo.tbl_Branches", "ModifiedUserId");
            DropColumn("dbo.tbl_Branches", "CreatedUserId");
            DropColumn("dbo.tbl_Customers", "ModifiedBranchId");
            DropColumn("dbo.tbl_Customers", "CreatedBranchId");
            DropColumn("dbo.tbl_Customers", "ModifiedUserId");
            DropColumn("dbo.tbl_Customers", "CreatedUserId");
            DropColumn("dbo.tbl_Application", "ModifiedBranchId");
            DropColumn("dbo.tbl_Application", "CreatedBranchId");
            DropColumn("dbo.tbl_Application", "ModifiedUserId");
            DropColumn("dbo.tbl_Application", "CreatedUserId");
            DropColumn("dbo.tbl_AccountingDates", "ModifiedBranchId");
            DropColumn("dbo.tbl_AccountingDates", "CreatedBranchId");
            DropColumn("dbo.tbl_AccountingDates", "ModifiedUserId");
            DropColumn("dbo.tbl_AccountingDates", "CreatedUserId");
            // tbl_Account, the first table in Up, is handled last. After its four drops, all
            // seventeen tables have the column set they had before this migration.
            DropColumn("dbo.tbl_Account", "ModifiedBranchId");
            DropColumn("dbo.tbl_Account", "CreatedBranchId");
            DropColumn("dbo.tbl_Account", "ModifiedUserId");
            DropColumn("dbo.tbl_Account", "CreatedUserId");
        }
    }
}
