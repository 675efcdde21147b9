namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class _20aug : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.PaymentDetails",
                c => new
                    {
                        PaymentDetailId = c.Long(nullable: false, identity: true),
                        TransactionNumber = c.Int(nullable: false),
                        TransactionDate = c.String(),
                        NepaliDate = c.String(),
                        Amount = c.Int(nullable: false),
                        Paid = c.String(),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoiceNumber = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoicePath = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BillNo = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CustomerBill = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DisCount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Tax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Service = c.String(),
                        NetTotal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoiceTime = c.String(),
                        SubTotal = c.String(),
                        NetVat = c.String(),
                        NetNonVat = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Covered = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Returned = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GrandTotal = c.String(),
                        ChangeAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PriceCategory = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FiscalYear = c.Int(nullable: false),
                        Status = c.String(),
                        LastModifiedOn = c.String(),
                        LastModifiedBy = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.PaymentDetailId);
            
            CreateTable(
                "dbo.SalesInvoices",
                c => new
                    {
                        SalesInvoiceId = c.Int(nullable: false, identity: true),
                        InvoiceDate = c.DateTime(nullable: false),
                        DueDate = c.DateTime(nullable: false),
                        NepaliDate = c.String(),
                        SubTotal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Discount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TaxableAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NonTaxableAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Tax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ServiceCharge = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetTotal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Paid = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TaxRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Rounding = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoiceNumber = c.String(),
                        BillNo = c.String(),
                        CustomerName = c.String(),
                        CustomerId = c.Int(nullable: false),
                        Covered = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Returned = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FiscalYear = c.String(),
                        Status = c.String(),
                        GrandTotal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ChangeAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetVat = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetNonVat = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CustomerBill = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PrintCount = c.Int(nullable: false),
                        CreditAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.SalesInvoiceId);
            
            CreateTable(
                "dbo.InvoicePayments",
                c => new
                    {
                        PaymentId = c.Int(nullable: false, identity: true),
                        PaymentPartyTypeId = c.Int(nullable: false),
                        BillNo = c.Int(nullable: false),
                        ReferenceNo = c.String(nullable: false),
                        ReceivedDate = c.DateTime(nullable: false),
                        AgainstReference = c.String(),
                        ReceivedAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ReceivedDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RunningBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        IsSettled = c.Boolean(nullable: false),
                        SettledDate = c.DateTime(),
                        SettledType = c.String(),
                        SettledAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.PaymentId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.InvoicePayments");
            DropTable("dbo.SalesInvoices");
            DropTable("dbo.PaymentDetails");
        }
    }
}
