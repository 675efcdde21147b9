/*
 * Extends the schema of two tables: Up adds branch, user and creation-date columns to
 * dbo.Account_Group, plus a block of numeric tracking columns and a creation date to dbo.Account,
 * and Down removes exactly those columns again. The class is partial and joins the
 * IMigrationMetadata half, whose Id and Target place this step in Entity Framework's ordered
 * migration history, so the migrator decides when Up or Down runs. Nothing is read or computed
 * here; each call only queues a schema operation that the migrator turns into SQL.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Adds 46 columns in all: three on dbo.Account_Group, then 42 doubles and one date on
        /// dbo.Account. The operations run in the order listed, but none depends on another, since
        /// each names a distinct table and column pair.
        /// </summary>
        public override void Up()
        {
            // IdBranch is an int with no nullable argument, so it stays nullable and existing rows
            // can be left without a branch value, unlike IdUser below.
            AddColumn("dbo.Account_Group", "IdBranch", c => c.Int());
            // IdUser is declared non-nullable, so every Account_Group row must hold a user id once
            // this migration has been applied.
            AddColumn("dbo.Account_Group", "IdUser", c => c.Int(nullable: false));
            AddColumn("dbo.Account_Group", "CreatedDate", c => c.DateTime());
            // From here dbo.Account gets seven groups of six non-nullable double columns, one per
            // suffix Openning, Before, Increase, Decrease, After and End, giving 7 × 6 = 42
            // columns. These names, spelling included, are the exact names Down drops, so a rename
            // here needs the same rename there.
            AddColumn("dbo.Account", "Balance_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "Balance_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "Balance_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "Balance_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "Balance_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "Balance_End", c => c.Double(nullable: false));
            // The same six-suffix pattern repeats for each group. Adding a group means six
            // AddColumn calls here and six matching DropColumn calls in Down.
            AddColumn("dbo.Account", "AccreteDebt_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "AccreteDebt_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "AccreteDebt_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "AccreteDebt_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "AccreteDebt_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "AccreteDebt_End", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtFrowarding_End", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DepreciationOrDeductions_End", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "DebtLongTerm_End", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "BudgetEstimates_End", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_Openning", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_Before", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_Increase", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_Decrease", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_After", c => c.Double(nullable: false));
            AddColumn("dbo.Account", "SpendingEstimates_End", c => c.Double(nullable: false));
            // CreatedDate on Account is nullable like the one on Account_Group, so rows already
            // present need no date.
            AddColumn("dbo.Account", "CreatedDate", c => c.DateTime());
        }
        
        /// <summary>
        /// Reverses Up by dropping the same 46 columns in the exact reverse order of their
        /// creation: Account first, from its last-added column back, then Account_Group. Any data
        /// stored in these columns is lost when the migration is rolled back.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Account", "CreatedDate");
            DropColumn("dbo.Account", "SpendingEstimates_End");
            DropColumn("dbo.Account", "SpendingEstimates_After");
            DropColumn("dbo.Account", "SpendingEstimates_Decrease");
            DropColumn("dbo.Account", "SpendingEstimates_Increase");
            DropColumn("dbo.Account", "SpendingEstimates_Before");
            DropColumn("dbo.Account", "SpendingEstimates_Openning");
            DropColumn("dbo.Account", "BudgetEstimates_End");
            DropColumn("dbo.Account", "BudgetEstimates_After");
            DropColumn("dbo.Account", "BudgetEstimates_Decrease");
            DropColumn("dbo.Account", "BudgetEstimates_Increase");
            DropColumn("dbo.Account", "BudgetEstimates_Before");
            DropColumn("dbo.Account", "BudgetEstimates_Openning");
            DropColumn("dbo.Account", "DebtLongTerm_End");
            DropColumn("dbo.Account", "DebtLongTerm_After");
            DropColumn("dbo.Account", "DebtLongTerm_Decrease");
            DropColumn("dbo.Account", "DebtLongTerm_Increase");
            DropColumn("dbo.Account", "DebtLongTerm_Before");
            DropColumn("dbo.Account", "DebtLongTerm_Openning");
            DropColumn("dbo.Account", "DepreciationOrDeductions_End");
            DropColumn("dbo.Account", "DepreciationOrDeductions_After");
            DropColumn("dbo.Account", "DepreciationOrDeductions_Decrease");
            DropColumn("dbo.Account", "DepreciationOrDeductions_Increase");
            DropColumn("dbo.Account", "DepreciationOrDeductions_Before");
            DropColumn("dbo.Account", "DepreciationOrDeductions_Openning");
            DropColumn("dbo.Account", "DebtFrowarding_End");
            DropColumn("dbo.Account", "DebtFrowarding_After");
            DropColumn("dbo.Account", "DebtFrowarding_Decrease");
            DropColumn("dbo.Account", "DebtFrowarding_Increase");
            DropColumn("dbo.Account", "DebtFrowarding_Before");
            DropColumn("dbo.Account", "DebtFrowarding_Openning");
            DropColumn("dbo.Account", "AccreteDebt_End");
            DropColumn("dbo.Account", "AccreteDebt_After");
            DropColumn("dbo.Account", "AccreteDebt_Decrease");
            DropColumn("dbo.Account", "AccreteDebt_Increase");
            DropColumn("dbo.Account", "AccreteDebt_Before");
            DropColumn("dbo.Account", "AccreteDebt_Openning");
            DropColumn("dbo.Account", "Balance_End");
            DropColumn("dbo.Account", "Balance_After");
            DropColumn("dbo.Account", "Balance_Decrease");
            DropColumn("dbo.Account", "Balance_Increase");
            DropColumn("dbo.Account", "Balance_Before");
            DropColumn("dbo.Account", "Balance_Openning");
            // The Account_Group columns go last because Up added them first. This order only
            // mirrors Up, since each drop is independent of the others.
            DropColumn("dbo.Account_Group", "CreatedDate");
            DropColumn("dbo.Account_Group", "IdUser");
            DropColumn("dbo.Account_Group", "IdBranch");
        }
    }
}
