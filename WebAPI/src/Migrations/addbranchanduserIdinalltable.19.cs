namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.ExpenseCategories",
                c => new
                    {
                        ExpenseCategoryId = c.Int(nullable: false, identity: true),
                        BranchId = c.Int(nullable: false),
                        Status = c.String(maxLength: 20),
                        ExpenseCategoryName = c.String(nullable: false, maxLength: 200),
                        ExpenseCategoryCode = c.String(maxLength: 50),
                        ExpenseCategoryDescription = c.String(maxLength: 500),
                        GSTPercentage = c.Decimal(precision: 18, scale: 3),
                        SGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        CGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        IGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        TaxType = c.String(maxLength: 10),
                        DefaultGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        DefaultSGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        DefaultCGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        DefaultIGSTPercentage = c.Decimal(precision: 18, scale: 3),
                        CreatedDate = c.DateTime(),
                        UserId = c.Int(nullable: false),
                        CreatedBy = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.ExpenseCategoryId);
            
            CreateTable(
                "dbo.Expenses",
                c => new
                    {
                        ExpenseId = c.Int(nullable: false, identity: true),
                        TransTypeId = c.Int(nullable: false),
                        BranchId = c.Int(nullable: false),
                        SubscriberId = c.Int(),
                        VoucherNumber = c.String(maxLength: 50),
                        VoucherDate = c.DateTime(nullable: false, storeType: "date"),
                        PaymentMethodId = c.Int(nullable: false),
                        PaymentFromBankAccountId = c.Int(),
                        PaymentToBankAccountId = c.Int(),
                        ReferenceNumber = c.String(maxLength: 100),
                        ReferenceDate = c.DateTime(storeType: "date"),
                        ChequeNumber = c.String(maxLength: 50),
                        ExpenseStatus = c.String(maxLength: 20),
                        NetAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Narration = c.String(maxLength: 500),
                        RegisteredAadhaar = c.Boolean(nullable: false),
                        AadhaarOTP = c.String(maxLength: 10),
                        BankReferenceNumber = c.String(maxLength: 50),
                        ReceiverMobile = c.String(maxLength: 20),
                        PayoutReferenceNumber = c.String(maxLength: 50),
                        PayoutStatus = c.String(maxLength: 20),
                        CenterUserAadhaar = c.String(maxLength: 20),
                        VerificationRef = c.String(maxLength: 50),
                        BiometricType = c.String(maxLength: 10),
                        DetailsJson = c.String(),
                        CreatedDate = c.DateTime(),
                        UserId = c.Int(nullable: false),
                        CreatedBy = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.ExpenseId);
            
            CreateTable(
                "dbo.UserLimitHistories",
                c => new
                    {
                        UserLimitHistoryId = c.Int(nullable: false, identity: true),
                        UserLimitId = c.Int(nullable: false),
                        BranchId = c.Int(nullable: false),
                        Mode = c.String(maxLength: 50),
                        CardCategory = c.String(maxLength: 50),
                        SubscriberId = c.Int(),
                        SubscriberName = c.String(maxLength: 200),
                        ApiVendorId = c.Int(),
                        ApiVendorName = c.String(maxLength: 200),
                        CommissionPercentage = c.Decimal(precision: 18, scale: 3),
                        ServiceChargePercentage = c.Decimal(precision: 18, scale: 3),
                        ServiceTax = c.Decimal(precision: 18, scale: 3),
                        CreatedDate = c.DateTime(nullable: false, precision: 0),
                        UserId = c.Int(nullable: false),
                        Status = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.UserLimitHistoryId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.UserLimitHistories");
            DropTable("dbo.Expenses");
            DropTable("dbo.ExpenseCategories");
        }
    }
}
