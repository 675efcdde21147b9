/*
 * Registers an Entity Framework 6 Code First migration and describes how to undo it. The
 * IMigrationMetadata members give the migrator this step's Id and its stored target model. Down
 * sets UserId on three stock tables back to a required int, then removes the BranchId and UserId
 * columns from the affected tables, and ends by throwing NotSupportedException.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Reads the resources embedded under this class's type; it is the only source of the
        /// Target model snapshot returned below.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(addbranchanduserIdinalltable));
        
        /// <summary>
        /// The migrator orders and records migrations by this Id, so its numeric prefix decides
        /// where this step falls in the migration history. The text after the underscore is the
        /// name shown for the migration.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "202211160558077_add-branch-and-userId-in-all-table"; }
        }
        
        /// <summary>
        /// Null tells the migrator that no source model snapshot is stored for this migration.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// Returns the model snapshot stored under the "Target" resource key, which the migrator
        /// compares with the current model to decide whether changes remain to be scaffolded.
        /// GetString returns null if that key is absent from the resources.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        // The original Up() is not in the repository; the schema is created from the model (see README).
        public override void Up() { }

        /// <summary>
        /// Each call below adds an operation to this migration's list rather than changing the
        /// database at the moment it is made.
        /// </summary>
        public override void Down()
        {
            // Making UserId a required int on these three tables only succeeds if no row holds
            // NULL in that column, so such rows need a value before running this step.
            AlterColumn("dbo.Stocks", "UserId", c => c.Int(nullable: false));
            AlterColumn("dbo.StockEditLogs", "UserId", c => c.Int(nullable: false));
            AlterColumn("dbo.StockDeleteLogs", "UserId", c => c.Int(nullable: false));
            // Tables that lose both columns drop UserId and BranchId as a pair. Where a table
            // loses only BranchId, as Vouchers does below, its UserId column is left in place.
            DropColumn("dbo.WorkerStoneDetails", "UserId");
            DropColumn("dbo.WorkerStoneDetails", "BranchId");
            DropColumn("dbo.WorkerDealings", "UserId");
            DropColumn("dbo.WorkerDealings", "BranchId");
            DropColumn("dbo.WorkerDealingDetails", "UserId");
            DropColumn("dbo.WorkerDealingDetails", "BranchId");
            DropColumn("dbo.WorkerDealingDetailEditLogs", "UserId");
            DropColumn("dbo.WorkerDealingDetailEditLogs", "BranchId");
            DropColumn("dbo.WorkerDealingDetailDeleteLogs", "UserId");
            DropColumn("dbo.WorkerDealingDetailDeleteLogs", "BranchId");
            DropColumn("dbo.Vouchers", "BranchId");
            DropColumn("dbo.UserPermissions", "UserId");
            DropColumn("dbo.UserPermissions", "BranchId");
            DropColumn("dbo.StonesDetails", "UserId");
            DropColumn("dbo.StonesDetails", "BranchId");
            DropColumn("dbo.Stocks", "BranchId");
            DropColumn("dbo.StockEditLogs", "BranchId");
            DropColumn("dbo.StockDeleteLogs", "BranchId");
            DropColumn("dbo.SoftwareSettings", "UserId");
            DropColumn("dbo.SoftwareSettings", "BranchId");
            DropColumn("dbo.SalesStoneDetails", "UserId");
            DropColumn("dbo.SalesStoneDetails", "BranchId");
            DropColumn("dbo.SaleSplitStoneDetails", "UserId");
            DropColumn("dbo.SaleSplitStoneDetails", "BranchId");
            DropColumn("dbo.SaleSplits", "UserId");
            DropColumn("dbo.SaleSplits", "BranchId");
            DropColumn("dbo.SalesDetails", "UserId");
            DropColumn("dbo.SalesDetails", "BranchId");
            DropColumn("dbo.Sales", "BranchId");
            DropColumn("dbo.SaleDetailReturns", "UserId");
            DropColumn("dbo.SaleDetailReturns", "BranchId");
            DropColumn("dbo.SaleDetailEditLogs", "UserId");
            DropColumn("dbo.SaleDetailEditLogs", "BranchId");
            DropColumn("dbo.SaleDetailDeleteLogs", "UserId");
            DropColumn("dbo.SaleDetailDeleteLogs", "BranchId");
            DropColumn("dbo.PurchaseStoneDetails", "UserId");
            DropColumn("dbo.PurchaseStoneDetails", "BranchId");
            DropColumn("dbo.Purchases", "BranchId");
            DropColumn("dbo.PurchaseDetails", "BranchId");
            DropColumn("dbo.PurchaseDetailReturns", "BranchId");
            DropColumn("dbo.PurchaseDetailEditLogs", "BranchId");
            DropColumn("dbo.PurchaseDetailDeleteLogs", "BranchId");
            DropColumn("dbo.OrderStoneDetails", "UserId");
            DropColumn("dbo.OrderStoneDetails", "BranchId");
            DropColumn("dbo.Orders", "BranchId");
            DropColumn("dbo.OrderImages", "UserId");
            DropColumn("dbo.OrderImages", "BranchId");
            DropColumn("dbo.OrderDetails", "UserId");
            DropColumn("dbo.OrderDetails", "BranchId");
            DropColumn("dbo.OrderDetailEditLogs", "UserId");
            DropColumn("dbo.OrderDetailEditLogs", "BranchId");
            DropColumn("dbo.OrderDetailDeleteLogs", "UserId");
            DropColumn("dbo.OrderDetailDeleteLogs", "BranchId");
            DropColumn("dbo.MenuMasters", "UserId");
            DropColumn("dbo.MenuMasters", "BranchId");
            DropColumn("dbo.Items", "UserId");
            DropColumn("dbo.Items", "BranchId");
            DropColumn("dbo.Images", "UserId");
            DropColumn("dbo.Images", "BranchId");
            DropColumn("dbo.GoldRates", "UserId");
            DropColumn("dbo.GoldRates", "BranchId");
            DropColumn("dbo.GoldDetails", "UserId");
            DropColumn("dbo.GoldDetails", "BranchId");
            DropColumn("dbo.Designs", "UserId");
            DropColumn("dbo.Designs", "BranchId");
            DropColumn("dbo.DeletedStocks", "BranchId");
            DropColumn("dbo.DamagedStocks", "BranchId");
            DropColumn("dbo.CurrencyTypes", "UserId");
            DropColumn("dbo.CurrencyTypes", "BranchId");
            DropColumn("dbo.CurrencyDetails", "UserId");
            DropColumn("dbo.CurrencyDetails", "BranchId");
            DropColumn("dbo.ChildAccounts", "UserId");
            DropColumn("dbo.ChildAccounts", "BranchId");
            DropColumn("dbo.ChequeDetails", "UserId");
            DropColumn("dbo.ChequeDetails", "BranchId");
            DropColumn("dbo.BankAccountHolders", "UserId");
            DropColumn("dbo.BankAccountHolders", "BranchId");
            DropColumn("dbo.AccountMasters", "UserId");
            DropColumn("dbo.AccountMasters", "BranchId");
            // Reached only after every column operation above has been queued, so a call to Down
            // always ends in this exception instead of returning normally.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
