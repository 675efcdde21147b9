namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.Countries", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.Countries", "LoggedUserId", c => c.String());
            AddColumn("dbo.Countries", "phoneCode", c => c.String());
            AlterColumn("dbo.Countries", "shortName", c => c.String());
            AlterColumn("dbo.Countries", "longName", c => c.String());
            AlterColumn("dbo.Countries", "numberCode", c => c.String());
            AlterColumn("dbo.Countries", "iso3", c => c.String());
            AddColumn("dbo.ModeOfPayments", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.ModeOfPayments", "UserId", c => c.String());
            AddColumn("dbo.ModeOfPayments", "SaleCharges", c => c.Double(nullable: false));
            AddColumn("dbo.ModeOfPayments", "PurchaseCharges", c => c.Double(nullable: false));
            AddColumn("dbo.ModeOfPayments", "LoggedUserId", c => c.String());
            AlterColumn("dbo.ModeOfPayments", "Remarks", c => c.String());
            AddColumn("dbo.PaymentSheets", "CRCharges", c => c.Double(nullable: false));
            AddColumn("dbo.PaymentSheets", "Takings", c => c.Double(nullable: false));
            AddColumn("dbo.PaymentSheets", "PaidIn", c => c.String());
            AddColumn("dbo.PaymentSheets", "Remarks", c => c.String());
            AddColumn("dbo.PaymentSheets", "PaymentStatus", c => c.String());
            AddColumn("dbo.PaymentSheets", "TransactionDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.PaymentSheets", "PaymentSource", c => c.String());
            AddColumn("dbo.PaymentSheets", "PaymentSourceId", c => c.Int(nullable: false));
            AddColumn("dbo.PaymentSheets", "BranchId", c => c.String());
            AddColumn("dbo.PaymentSheets", "BranchName", c => c.String());
            AddColumn("dbo.PaymentSheets", "LoggedUserId", c => c.String());
            AddColumn("dbo.Payments", "BranchId", c => c.String());
            AddColumn("dbo.Payments", "LoggedUserId", c => c.String());
            AddColumn("dbo.PaymentSources", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.PaymentSources", "LoggedUserId", c => c.String());
            AlterColumn("dbo.PaymentSources", "Remarks", c => c.String());
            AddColumn("dbo.Employees", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.Employees", "LoggedUserId", c => c.String());
            AddColumn("dbo.BankAccounts", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.BankAccounts", "UserId", c => c.String());
            AddColumn("dbo.BankAccounts", "LoggedUserId", c => c.String());
            AlterColumn("dbo.BankAccounts", "SubLedgerId", c => c.Int(nullable: false));
            AlterColumn("dbo.BankAccounts", "Remarks", c => c.String());
            AddColumn("dbo.BankBooks", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.BankBooks", "UserId", c => c.String());
            AddColumn("dbo.ChartOfAccounts", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.ChartOfAccounts", "UserId", c => c.String());
            AddColumn("dbo.ChartOfAccounts", "LoggedUserId", c => c.String());
            AlterColumn("dbo.ChartOfAccounts", "Remarks", c => c.String());
            AddColumn("dbo.GeneralVouchers", "BranchId", c => c.String());
            AddColumn("dbo.GeneralVouchers", "BranchName", c => c.String());
            AddColumn("dbo.GeneralVouchers", "PaymentSourceId", c => c.Int(nullable: false));
            AddColumn("dbo.GeneralVouchers", "PaymentSource", c => c.String());
            AddColumn("dbo.GeneralVouchers", "LoggedUserId", c => c.String());
            AddColumn("dbo.GeneralVoucherDetails", "PaymentMode", c => c.String());
            AddColumn("dbo.GeneralVoucherDetails", "LoggedUserId", c => c.String());
            AddColumn("dbo.GeneralLedgers", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.GeneralLedgers", "UserId", c => c.String());
            AddColumn("dbo.SubLedgers", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.SubLedgers", "UserId", c => c.String());
            AddColumn("dbo.SubLedgers", "LoggedUserId", c => c.String());
            AddColumn("dbo.Registers", "ClientId", c => c.Int(nullable: false));
            AddColumn("dbo.Registers", "LoggedUserId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Registers", "LoggedUserId");
            DropColumn("dbo.Registers", "ClientId");
            DropColumn("dbo.SubLedgers", "LoggedUserId");
            DropColumn("dbo.SubLedgers", "UserId");
            DropColumn("dbo.SubLedgers", "ClientId");
            DropColumn("dbo.GeneralLedgers", "UserId");
            DropColumn("dbo.GeneralLedgers", "ClientId");
            DropColumn("dbo.GeneralVoucherDetails", "LoggedUserId");
            DropColumn("dbo.GeneralVoucherDetails", "PaymentMode");
            DropColumn("dbo.GeneralVouchers", "LoggedUserId");
            DropColumn("dbo.GeneralVouchers", "PaymentSource");
            DropColumn("dbo.GeneralVouchers", "PaymentSourceId");
            DropColumn("dbo.GeneralVouchers", "BranchName");
            DropColumn("dbo.GeneralVouchers", "BranchId");
            AlterColumn("dbo.ChartOfAccounts", "Remarks", c => c.String(maxLength: 200));
            DropColumn("dbo.ChartOfAccounts", "LoggedUserId");
            DropColumn("dbo.ChartOfAccounts", "UserId");
            DropColumn("dbo.ChartOfAccounts", "ClientId");
            DropColumn("dbo.BankBooks", "UserId");
            DropColumn("dbo.BankBooks", "ClientId");
            AlterColumn("dbo.BankAccounts", "Remarks", c => c.String(maxLength: 200));
            AlterColumn("dbo.BankAccounts", "SubLedgerId", c => c.Int());
            DropColumn("dbo.BankAccounts", "LoggedUserId");
            DropColumn("dbo.BankAccounts", "UserId");
            DropColumn("dbo.BankAccounts", "ClientId");
            DropColumn("dbo.Employees", "LoggedUserId");
            DropColumn("dbo.Employees", "ClientId");
            AlterColumn("dbo.PaymentSources", "Remarks", c => c.String(maxLength: 200));
            DropColumn("dbo.PaymentSources", "LoggedUserId");
            DropColumn("dbo.PaymentSources", "ClientId");
            DropColumn("dbo.Payments", "LoggedUserId");
            DropColumn("dbo.Payments", "BranchId");
            DropColumn("dbo.PaymentSheets", "LoggedUserId");
            DropColumn("dbo.PaymentSheets", "BranchName");
            DropColumn("dbo.PaymentSheets", "BranchId");
            DropColumn("dbo.PaymentSheets", "PaymentSourceId");
            DropColumn("dbo.PaymentSheets", "PaymentSource");
            DropColumn("dbo.PaymentSheets", "TransactionDate");
            DropColumn("dbo.PaymentSheets", "PaymentStatus");
            DropColumn("dbo.PaymentSheets", "Remarks");
            DropColumn("dbo.PaymentSheets", "PaidIn");
            DropColumn("dbo.PaymentSheets", "Takings");
            DropColumn("dbo.PaymentSheets", "CRCharges");
            AlterColumn("dbo.ModeOfPayments", "Remarks", c => c.String(maxLength: 200));
            DropColumn("dbo.ModeOfPayments", "LoggedUserId");
            DropColumn("dbo.ModeOfPayments", "PurchaseCharges");
            DropColumn("dbo.ModeOfPayments", "SaleCharges");
            DropColumn("dbo.ModeOfPayments", "UserId");
            DropColumn("dbo.ModeOfPayments", "ClientId");
            AlterColumn("dbo.Countries", "iso3", c => c.String(maxLength: 3));
            AlterColumn("dbo.Countries", "numberCode", c => c.String(maxLength: 3));
            AlterColumn("dbo.Countries", "longName", c => c.String(maxLength: 50));
            AlterColumn("dbo.Countries", "shortName", c => c.String(maxLength: 5));
            DropColumn("dbo.Countries", "phoneCode");
            DropColumn("dbo.Countries", "LoggedUserId");
            DropColumn("dbo.Countries", "ClientId");
        }
    }
}
