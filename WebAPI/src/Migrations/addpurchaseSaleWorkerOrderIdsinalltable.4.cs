/*
 * Adds three nullable link columns (PurchaseInvoiceId, SaleInvoiceId, WorkerOrderId) to seven
 * accounting tables and makes eighteen existing decimal amount columns nullable. Up applies both
 * changes and Down undoes them in reverse. Each new column and each altered column is handled by
 * its own call, so a table can be added or left out without touching the others.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration
    {
        /// <summary>
        /// Schema changes are applied in a fixed order: first all column additions, then all amount
        /// alterations. Down undoes both groups in the opposite order.
        /// </summary>
        public override void Up()
        {
            // Each table receives the same trio of columns. The two invoice ids are long, which
            // maps to bigint, and the worker order id is int. None of them sets nullable: false,
            // so all three allow NULL. Existing rows therefore get NULL in the new columns, and no
            // default value is needed for the change to succeed on a populated table.
            AddColumn("dbo.AccExpenseDetails", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.AccExpenseDetails", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.AccExpenseDetails", "WorkerOrderId", c => c.Int());
            AddColumn("dbo.CashInTransactions", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.CashInTransactions", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.CashInTransactions", "WorkerOrderId", c => c.Int());
            AddColumn("dbo.CashOutTransactions", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.CashOutTransactions", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.CashOutTransactions", "WorkerOrderId", c => c.Int());
            AddColumn("dbo.ChequeDetails", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.ChequeDetails", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.ChequeDetails", "WorkerOrderId", c => c.Int());
            // PurchaseTransactions and SaleTransactions both get all three ids, including the
            // invoice id of the opposite kind. This keeps the column set identical across the
            // seven tables.
            AddColumn("dbo.PurchaseTransactions", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.PurchaseTransactions", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.PurchaseTransactions", "WorkerOrderId", c => c.Int());
            AddColumn("dbo.PaymentVoucherDetails", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.PaymentVoucherDetails", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.PaymentVoucherDetails", "WorkerOrderId", c => c.Int());
            AddColumn("dbo.SaleTransactions", "PurchaseInvoiceId", c => c.Long());
            AddColumn("dbo.SaleTransactions", "SaleInvoiceId", c => c.Long());
            AddColumn("dbo.SaleTransactions", "WorkerOrderId", c => c.Int());
            // These alterations leave out nullable: false, which makes each amount column
            // nullable. The precision and scale equal the values that Down restores, so
            // nullability is the only difference between the two states. With decimal(18, 3), up
            // to 15 digits sit before the point and 3 after. For example, 1234.5678 is stored as
            // 1234.568.
            AlterColumn("dbo.AccExpenseDetails", "PurchaseAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.AccExpenseDetails", "SaleAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.AccExpenseDetails", "SaleReturnAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.CashInTransactions", "CreditAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.CashInTransactions", "DebitAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.CashOutTransactions", "CreditAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.CashOutTransactions", "DebitAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "AmountRisky", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "AmountSucceeded", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "RemainingAmount", c => c.Decimal(precision: 18, scale: 3));
            // InvoiceAmount keeps scale 2, unlike the other PaymentRequestDetails amounts, which
            // use scale 3. With scale 2, a value of 10.125 is stored as 10.13.
            AlterColumn("dbo.PaymentRequestDetails", "InvoiceAmount", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.PaymentRequestDetails", "CreditAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PaymentAllocationDetails", "AmountRisky", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PaymentAllocationDetails", "AmountApplicable", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.PurchaseTransactions", "CreditAmount", c => c.Decimal(precision: 18, scale: 3));
            // DebitAmount uses scale 2 while CreditAmount on the same table uses scale 3. The same
            // split appears in SaleTransactions below, and Down restores these scales unchanged.
            AlterColumn("dbo.PurchaseTransactions", "DebitAmount", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.SaleTransactions", "CreditAmount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.SaleTransactions", "DebitAmount", c => c.Decimal(precision: 18, scale: 2));
        }
        
        /// <summary>
        /// Reverts Up by restoring the NOT NULL constraint on every altered amount column first,
        /// then dropping the twenty-one added columns in the reverse order of their creation.
        /// </summary>
        public override void Down()
        {
            // Making a column NOT NULL fails when any row still holds NULL in it. Every amount
            // column written as NULL after Up ran must be filled with a value before this step can
            // succeed.
            AlterColumn("dbo.SaleTransactions", "DebitAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.SaleTransactions", "CreditAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PurchaseTransactions", "DebitAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.PurchaseTransactions", "CreditAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentAllocationDetails", "AmountApplicable", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentAllocationDetails", "AmountRisky", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "CreditAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "InvoiceAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.PaymentRequestDetails", "RemainingAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "AmountSucceeded", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.PaymentRequestDetails", "AmountRisky", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.CashOutTransactions", "DebitAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.CashOutTransactions", "CreditAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.CashInTransactions", "DebitAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.CashInTransactions", "CreditAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.AccExpenseDetails", "SaleReturnAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.AccExpenseDetails", "SaleAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.AccExpenseDetails", "PurchaseAmount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Dropping a column discards its stored ids. Any link from these rows to a purchase
            // invoice, sale invoice or worker order is lost when Down runs, and running Up again
            // does not bring those values back.
            DropColumn("dbo.SaleTransactions", "WorkerOrderId");
            DropColumn("dbo.SaleTransactions", "SaleInvoiceId");
            DropColumn("dbo.SaleTransactions", "PurchaseInvoiceId");
            DropColumn("dbo.PaymentVoucherDetails", "WorkerOrderId");
            DropColumn("dbo.PaymentVoucherDetails", "SaleInvoiceId");
            DropColumn("dbo.PaymentVoucherDetails", "PurchaseInvoiceId");
            DropColumn("dbo.PurchaseTransactions", "WorkerOrderId");
            DropColumn("dbo.PurchaseTransactions", "SaleInvoiceId");
            DropColumn("dbo.PurchaseTransactions", "PurchaseInvoiceId");
            DropColumn("dbo.ChequeDetails", "WorkerOrderId");
            DropColumn("dbo.ChequeDetails", "SaleInvoiceId");
            DropColumn("dbo.ChequeDetails", "PurchaseInvoiceId");
            DropColumn("dbo.CashOutTransactions", "WorkerOrderId");
            DropColumn("dbo.CashOutTransactions", "SaleInvoiceId");
            DropColumn("dbo.CashOutTransactions", "PurchaseInvoiceId");
            DropColumn("dbo.CashInTransactions", "WorkerOrderId");
            DropColumn("dbo.CashInTransactions", "SaleInvoiceId");
            DropColumn("dbo.CashInTransactions", "PurchaseInvoiceId");
            DropColumn("dbo.AccExpenseDetails", "WorkerOrderId");
            DropColumn("dbo.AccExpenseDetails", "SaleInvoiceId");
            DropColumn("dbo.AccExpenseDetails", "PurchaseInvoiceId");
        }
    }
}
