/*
 * Adds integer BranchID and UserID columns to a set of register, receipt and transaction tables, a
 * text OptType column to several of them, a TransactionNo on CashReceives and a MonthlyGoal on
 * ADUsers, and retypes a few existing columns. Entity Framework runs Up to apply these schema
 * steps and Down to undo them. Down restores the old column types first and then drops the added
 * columns in the reverse of the order Up added them. The partial declaration in the other file
 * implements IMigrationMetadata, which Entity Framework uses to identify and order this migration.
 */
using System;
using System.Data.Entity.Migrations;

namespace WebAPI.Migrations
{
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// All schema changes run here as one migration step, in the order listed; adds come before
        /// the type changes to existing columns.
        /// </summary>
        public override void Up()
        {
            // Each BranchID/UserID column is non-nullable and given no defaultValue, so tables
            // that already hold rows need the provider to supply a value for them.
            AddColumn("dbo.CashReceives", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.CashReceives", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.CashReceives", "TransactionNo", c => c.String());
            AddColumn("dbo.ConcernPersons", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.CustomerCanSeeDuePinNumbers", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.Elaves_General_Register", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.Elaves_General_Register", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.GeneralRegisters", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.GeneralRegisters", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.InstallmentReceives", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.InstallmentReceives", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.MoneyReceipts", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.MoneyReceipts", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.MoneyReceiveAccounts", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.MoneyReceiveAccounts", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.RefundHistories", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.TransactionCounters", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.TransactionCounters", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.TransactionHistories", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.TransactionHistories", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.Types", "BranchID", c => c.Int(nullable: false));
            AddColumn("dbo.Types", "UserID", c => c.Int(nullable: false));
            AddColumn("dbo.Ledgers", "UserID", c => c.Int(nullable: false));
            // OptType columns are unbounded nullable strings, so existing rows simply get null.
            AddColumn("dbo.Elaves_General_Register", "OptType", c => c.String());
            AddColumn("dbo.GeneralRegisters", "OptType", c => c.String());
            AddColumn("dbo.InstallmentReceives", "OptType", c => c.String());
            AddColumn("dbo.MoneyReceipts", "OptType", c => c.String());
            AddColumn("dbo.RefundHistories", "OptType", c => c.String());
            AddColumn("dbo.TransactionCounters", "OptType", c => c.String());
            AddColumn("dbo.TransactionHistories", "OptType", c => c.String());
            AddColumn("dbo.Types", "OptType", c => c.String());
            // A precision of 18 with a scale of 3 allows up to 15 digits before the decimal point,
            // for example 123456789012345.678.
            AddColumn("dbo.ADUsers", "MonthlyGoal", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Down shows these BranchID columns were strings of up to 128 characters, so any text
            // already stored in them must convert to an int for this change to succeed.
            AlterColumn("dbo.ConcernPersons", "BranchID", c => c.Int(nullable: false));
            AlterColumn("dbo.CustomerCanSeeDuePinNumbers", "BranchID", c => c.Int(nullable: false));
            // EntryDate becomes nullable here; Down makes it non-nullable again.
            AlterColumn("dbo.DailyVouchars", "EntryDate", c => c.DateTime());
            // Narrowing OptType to 20 characters requires every stored value to fit in that
            // length.
            AlterColumn("dbo.GLSetups", "OptType", c => c.String(maxLength: 20));
            AlterColumn("dbo.Ledgers", "BranchID", c => c.Int(nullable: false));
            AlterColumn("dbo.RefundHistories", "BranchID", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Undoes Up. The type changes are reverted before the added columns are dropped, and the
        /// drops run in the reverse of the order the columns were added.
        /// </summary>
        public override void Down()
        {
            // Converting an int back to a string of up to 128 characters always fits, since an int
            // has at most 11 characters including the sign.
            AlterColumn("dbo.RefundHistories", "BranchID", c => c.String(maxLength: 128));
            AlterColumn("dbo.Ledgers", "BranchID", c => c.String(maxLength: 128));
            AlterColumn("dbo.GLSetups", "OptType", c => c.String());
            // This fails if any EntryDate rows were left null while the column was nullable.
            AlterColumn("dbo.DailyVouchars", "EntryDate", c => c.DateTime(nullable: false));
            AlterColumn("dbo.CustomerCanSeeDuePinNumbers", "BranchID", c => c.String(maxLength: 128));
            AlterColumn("dbo.ConcernPersons", "BranchID", c => c.String(maxLength: 128));
            // MonthlyGoal is dropped together with its stored values, which are not kept anywhere
            // by this method.
            DropColumn("dbo.ADUsers", "MonthlyGoal");
            DropColumn("dbo.Types", "OptType");
            DropColumn("dbo.TransactionHistories", "OptType");
            DropColumn("dbo.TransactionCounters", "OptType");
            DropColumn("dbo.RefundHistories", "OptType");
            DropColumn("dbo.MoneyReceipts", "OptType");
            DropColumn("dbo.InstallmentReceives", "OptType");
            DropColumn("dbo.GeneralRegisters", "OptType");
            DropColumn("dbo.Elaves_General_Register", "OptType");
            DropColumn("dbo.Ledgers", "UserID");
            DropColumn("dbo.Types", "UserID");
            DropColumn("dbo.Types", "BranchID");
            DropColumn("dbo.TransactionHistories", "UserID");
            DropColumn("dbo.TransactionHistories", "BranchID");
            DropColumn("dbo.TransactionCounters", "UserID");
            DropColumn("dbo.TransactionCounters", "BranchID");
            DropColumn("dbo.RefundHistories", "UserID");
            DropColumn("dbo.MoneyReceiveAccounts", "UserID");
            DropColumn("dbo.MoneyReceiveAccounts", "BranchID");
            DropColumn("dbo.MoneyReceipts", "UserID");
            DropColumn("dbo.MoneyReceipts", "BranchID");
            DropColumn("dbo.InstallmentReceives", "UserID");
            DropColumn("dbo.InstallmentReceives", "BranchID");
            DropColumn("dbo.GeneralRegisters", "UserID");
            DropColumn("dbo.GeneralRegisters", "BranchID");
            DropColumn("dbo.Elaves_General_Register", "UserID");
            DropColumn("dbo.Elaves_General_Register", "BranchID");
            DropColumn("dbo.CustomerCanSeeDuePinNumbers", "UserID");
            DropColumn("dbo.ConcernPersons", "UserID");
            // CashReceives was the first table Up changed, so its columns are dropped last, in the
            // reverse of the order they were added.
            DropColumn("dbo.CashReceives", "TransactionNo");
            DropColumn("dbo.CashReceives", "UserID");
            DropColumn("dbo.CashReceives", "BranchID");
        }
    }
}
