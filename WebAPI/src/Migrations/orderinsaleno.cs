/*
 * Adds a required integer OrderNo column to the Sales table and rewrites the two stored procedures
 * that insert and update Sales rows so they carry it. Up first adds the column, then replaces the
 * bodies of Sale_Insert and Sale_Update, each with one parameter per column it writes. The
 * procedures list their parameters and columns in the same order, and OrderNo sits between
 * AccountMasterId and BranchId in both. Down drops the column and then throws, so reverting
 * through this class does not complete.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class orderinsaleno : DbMigration
    {
        /// <summary>
        /// The column is added before the procedures are altered because both new bodies name
        /// [OrderNo], and SQL Server checks column names in an INSERT or UPDATE against the table
        /// when the procedure is compiled.
        /// </summary>
        public override void Up()
        {
            // Declared not nullable, so any later INSERT or UPDATE through the procedures that
            // passes a null @OrderNo fails on the column constraint, even though the procedure
            // parameter itself accepts null.
            AddColumn("dbo.Sales", "OrderNo", c => c.Int(nullable: false));
            // SalesNo is not a parameter here because the table assigns it; the body inserts the
            // row, reads the new key with scope_identity(), and returns it as a one-row result set
            // so the caller can learn the generated number. Each decimal parameter has precision
            // 18 and scale 3, so a value such as 12.34567 arrives in the table as 12.346. The
            // first @@ROWCOUNT check keeps @SalesNo unset when the insert wrote no row. The second
            // check reads the count left by the preceding SELECT, so the final result is empty
            // unless that lookup found the row. For example, if the new row receives identity 57,
            // @SalesNo becomes 57 and the procedure returns a single row whose SalesNo is 57.
            AlterStoredProcedure("dbo.Sale_Insert", p => new
                {
                    SalesDate = p.DateTime(),
                    BillNo = p.String(),
                    NetPrice = p.Decimal(precision: 18, scale: 3),
                    BillinGold = p.Decimal(precision: 18, scale: 3),
                    SaleBillinGold = p.Decimal(precision: 18, scale: 3),
                    BillinCash = p.Decimal(precision: 18, scale: 3),
                    SaleBillinCash = p.Decimal(precision: 18, scale: 3),
                    ReturnBillinCash = p.Decimal(precision: 18, scale: 3),
                    GoldPayment = p.Decimal(precision: 18, scale: 3),
                    CashPayment = p.Decimal(precision: 18, scale: 3),
                    CashReceive = p.Decimal(precision: 18, scale: 3),
                    GoldReceive = p.Decimal(precision: 18, scale: 3),
                    RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                    RemainingGoldBalance = p.Decimal(precision: 18, scale: 3),
                    DiscountPerc = p.Decimal(precision: 18, scale: 3),
                    Discount = p.Decimal(precision: 18, scale: 3),
                    GoldDiscount = p.Decimal(precision: 18, scale: 3),
                    GoldBalance = p.Decimal(precision: 18, scale: 3),
                    CashBalance = p.Decimal(precision: 18, scale: 3),
                    Status = p.String(),
                    CreatedOn = p.DateTime(),
                    AccountNo = p.String(),
                    SaleMenChildCode = p.String(),
                    TotalQty = p.Decimal(precision: 18, scale: 3),
                    TotalMaking = p.Decimal(precision: 18, scale: 3),
                    PreviousCash = p.Decimal(precision: 18, scale: 3),
                    PaymentUnit = p.String(),
                    Description = p.String(),
                    TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSaleTotalWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSaleSilverWeight = p.Decimal(precision: 18, scale: 3),
                    TotalWeight = p.Decimal(precision: 18, scale: 3),
                    GoldPrice = p.Decimal(precision: 18, scale: 3),
                    TotalPrice = p.Decimal(precision: 18, scale: 3),
                    TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                    PreviousGold = p.Decimal(precision: 18, scale: 3),
                    AccountMasterId = p.Int(),
                    OrderNo = p.Int(),
                    BranchId = p.Int(),
                    UserId = p.String(),
                },
                body:
                    @"INSERT [dbo].[Sales]([SalesDate], [BillNo], [NetPrice], [BillinGold], [SaleBillinGold], [BillinCash], [SaleBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [RemainingCashBalance], [RemainingGoldBalance], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [Status], [CreatedOn], [AccountNo], [SaleMenChildCode], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSaleTotalWeight], [TotalSilverWeight], [TotalSaleSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [TotalStonePrice], [PreviousGold], [AccountMasterId], [OrderNo], [BranchId], [UserId])
                      VALUES (@SalesDate, @BillNo, @NetPrice, @BillinGold, @SaleBillinGold, @BillinCash, @SaleBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @RemainingCashBalance, @RemainingGoldBalance, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @Status, @CreatedOn, @AccountNo, @SaleMenChildCode, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSaleTotalWeight, @TotalSilverWeight, @TotalSaleSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @TotalStonePrice, @PreviousGold, @AccountMasterId, @OrderNo, @BranchId, @UserId)
                      
                      DECLARE @SalesNo int
                      SELECT @SalesNo = [SalesNo]
                      FROM [dbo].[Sales]
                      WHERE @@ROWCOUNT > 0 AND [SalesNo] = scope_identity()
                      
                      SELECT t0.[SalesNo]
                      FROM [dbo].[Sales] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[SalesNo] = @SalesNo"
            );
            
            // Takes SalesNo as its first parameter to pick the row and then one parameter for
            // every other column, and the SET clause overwrites all of them, including CreatedOn.
            // A caller that changes one field must still pass the current values of the rest, or
            // those columns are replaced with whatever is sent. A SalesNo that matches no row
            // changes nothing, and the body raises no error of its own.
            AlterStoredProcedure("dbo.Sale_Update", p => new
                {
                    SalesNo = p.Int(),
                    SalesDate = p.DateTime(),
                    BillNo = p.String(),
                    NetPrice = p.Decimal(precision: 18, scale: 3),
                    BillinGold = p.Decimal(precision: 18, scale: 3),
                    SaleBillinGold = p.Decimal(precision: 18, scale: 3),
                    BillinCash = p.Decimal(precision: 18, scale: 3),
                    SaleBillinCash = p.Decimal(precision: 18, scale: 3),
                    ReturnBillinCash = p.Decimal(precision: 18, scale: 3),
                    GoldPayment = p.Decimal(precision: 18, scale: 3),
                    CashPayment = p.Decimal(precision: 18, scale: 3),
                    CashReceive = p.Decimal(precision: 18, scale: 3),
                    GoldReceive = p.Decimal(precision: 18, scale: 3),
                    RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                    RemainingGoldBalance = p.Decimal(precision: 18, scale: 3),
                    DiscountPerc = p.Decimal(precision: 18, scale: 3),
                    Discount = p.Decimal(precision: 18, scale: 3),
                    GoldDiscount = p.Decimal(precision: 18, scale: 3),
                    GoldBalance = p.Decimal(precision: 18, scale: 3),
                    CashBalance = p.Decimal(precision: 18, scale: 3),
                    Status = p.String(),
                    CreatedOn = p.DateTime(),
                    AccountNo = p.String(),
                    SaleMenChildCode = p.String(),
                    TotalQty = p.Decimal(precision: 18, scale: 3),
                    TotalMaking = p.Decimal(precision: 18, scale: 3),
                    PreviousCash = p.Decimal(precision: 18, scale: 3),
                    PaymentUnit = p.String(),
                    Description = p.String(),
                    TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSaleTotalWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                    TotalSaleSilverWeight = p.Decimal(precision: 18, scale: 3),
                    TotalWeight = p.Decimal(precision: 18, scale: 3),
                    GoldPrice = p.Decimal(precision: 18, scale: 3),
                    TotalPrice = p.Decimal(precision: 18, scale: 3),
                    TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                    PreviousGold = p.Decimal(precision: 18, scale: 3),
                    AccountMasterId = p.Int(),
                    OrderNo = p.Int(),
                    BranchId = p.Int(),
                    UserId = p.String(),
                },
                body:
                    @"UPDATE [dbo].[Sales]
                      SET [SalesDate] = @SalesDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [BillinGold] = @BillinGold, [SaleBillinGold] = @SaleBillinGold, [BillinCash] = @BillinCash, [SaleBillinCash] = @SaleBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [Status] = @Status, [CreatedOn] = @CreatedOn, [AccountNo] = @AccountNo, [SaleMenChildCode] = @SaleMenChildCode, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSaleTotalWeight] = @TotalSaleTotalWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalSaleSilverWeight] = @TotalSaleSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [TotalStonePrice] = @TotalStonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [OrderNo] = @OrderNo, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([SalesNo] = @SalesNo)"
            );
            
        }
        
        /// <summary>
        /// Reversal handles only the column; the procedure bodies set in Up are not restored here.
        /// </summary>
        public override void Down()
        {
            // Removing OrderNo while the altered procedures still reference it would leave
            // Sale_Insert and Sale_Update failing when run, since both name the column.
            DropColumn("dbo.Sales", "OrderNo");
            // The method always ends in NotSupportedException after the drop call, so stepping the
            // database back past this migration stops here instead of completing.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
