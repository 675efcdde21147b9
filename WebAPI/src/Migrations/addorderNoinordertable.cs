/*
 * Adds an integer OrderNo column to the Orders table and updates the two procedures that write
 * Orders rows so they handle it. Up adds the column first, then redefines Order_Insert and
 * Order_Update so each accepts an @OrderNo parameter and stores it. OrdersNo remains the identity
 * key that finds and returns rows. The designer half of this partial class supplies the migration
 * id, and it reads the target model from its resources. Down throws after the column drop, so the
 * migration runner cannot take the database back past this step.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addorderNoinordertable : DbMigration
    {
        /// <summary>
        /// The column is added before the procedures are altered because both procedure bodies name
        /// [OrderNo], and SQL Server rejects a procedure that refers to a column missing from an
        /// existing table.
        /// </summary>
        public override void Up()
        {
            // Non-nullable, so every Orders row must hold an integer here. This is a separate
            // number from the OrdersNo identity key, and nothing in this migration makes it
            // unique.
            AddColumn("dbo.Orders", "OrderNo", c => c.Int(nullable: false));
            // The caller supplies every Orders column except OrdersNo, in the same order as the
            // INSERT column list. GoldReceive is declared with scale 2 while its neighbours use 3,
            // so a value such as 12.344 reaches the table as 12.34. After the insert,
            // scope_identity() gives the OrdersNo generated in this scope, and the final SELECT
            // returns it as a one-column result so the caller learns the new row's key.
            AlterStoredProcedure(
                "dbo.Order_Insert",
                p => new
                    {
                        OrderNo = p.Int(),
                        OrderDate = p.DateTime(),
                        DeliveryDate = p.DateTime(),
                        BillNo = p.String(),
                        NetPrice = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        GoldDiscount = p.Decimal(precision: 18, scale: 3),
                        BillInCash = p.Decimal(precision: 18, scale: 3),
                        BillInGold = p.Decimal(precision: 18, scale: 3),
                        GoldPayment = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        GoldReceive = p.Decimal(precision: 18, scale: 2),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        Status = p.String(),
                        AccountNo = p.String(),
                        TotalQty = p.Int(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(),
                        Description = p.String(),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        AccountMasterId = p.Int(),
                        SaleMenChildCode = p.String(),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Orders]([OrderNo], [OrderDate], [DeliveryDate], [BillNo], [NetPrice], [DiscountPerc], [Discount], [GoldDiscount], [BillInCash], [BillInGold], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [GoldBalance], [Status], [AccountNo], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [StonePrice], [PreviousGold], [AccountMasterId], [SaleMenChildCode], [CashBalance], [BranchId], [UserId])
                      VALUES (@OrderNo, @OrderDate, @DeliveryDate, @BillNo, @NetPrice, @DiscountPerc, @Discount, @GoldDiscount, @BillInCash, @BillInGold, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @GoldBalance, @Status, @AccountNo, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @StonePrice, @PreviousGold, @AccountMasterId, @SaleMenChildCode, @CashBalance, @BranchId, @UserId)
                      
                      DECLARE @OrdersNo int
                      SELECT @OrdersNo = [OrdersNo]
                      FROM [dbo].[Orders]
                      WHERE @@ROWCOUNT > 0 AND [OrdersNo] = scope_identity()
                      
                      SELECT t0.[OrdersNo]
                      FROM [dbo].[Orders] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrdersNo] = @OrdersNo"
            );
            
            // OrdersNo is used only in the WHERE clause to pick the row, and OrderNo can be
            // changed like any other field. The SET clause overwrites every listed column with the
            // value passed in. A caller changing one field must therefore pass the current values
            // of all the others. If no row has the given OrdersNo, nothing changes and no error is
            // raised.
            AlterStoredProcedure(
                "dbo.Order_Update",
                p => new
                    {
                        OrdersNo = p.Int(),
                        OrderNo = p.Int(),
                        OrderDate = p.DateTime(),
                        DeliveryDate = p.DateTime(),
                        BillNo = p.String(),
                        NetPrice = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        GoldDiscount = p.Decimal(precision: 18, scale: 3),
                        BillInCash = p.Decimal(precision: 18, scale: 3),
                        BillInGold = p.Decimal(precision: 18, scale: 3),
                        GoldPayment = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        GoldReceive = p.Decimal(precision: 18, scale: 2),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        Status = p.String(),
                        AccountNo = p.String(),
                        TotalQty = p.Int(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(),
                        Description = p.String(),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        AccountMasterId = p.Int(),
                        SaleMenChildCode = p.String(),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Orders]
                      SET [OrderNo] = @OrderNo, [OrderDate] = @OrderDate, [DeliveryDate] = @DeliveryDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [BillInCash] = @BillInCash, [BillInGold] = @BillInGold, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [GoldBalance] = @GoldBalance, [Status] = @Status, [AccountNo] = @AccountNo, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [StonePrice] = @StonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [SaleMenChildCode] = @SaleMenChildCode, [CashBalance] = @CashBalance, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([OrdersNo] = @OrdersNo)"
            );
            
        }
        
        /// <summary>
        /// EF cannot scaffold the earlier procedure definitions in a down method, so there is no
        /// code here to restore the old Order_Insert and Order_Update bodies.
        /// </summary>
        public override void Down()
        {
            // Recorded before the throw, and it targets the same table and column that Up added.
            DropColumn("dbo.Orders", "OrderNo");
            // Any attempt to migrate down past this migration stops here with
            // NotSupportedException. Restoring the old procedure bodies has to be done outside
            // this method.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
