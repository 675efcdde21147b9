/*
 * Adds a nullable text column SaleMenChildCode to dbo.Orders and redefines the Orders insert and
 * update stored procedures so they take and write that value. Up adds the column first and then
 * replaces the Order_Insert and Order_Update bodies, which both name the new column, so the column
 * must exist before they are altered. Down drops the column and then throws, so this migration
 * cannot be reverted through the normal path. The class is partial; its other half supplies the
 * migration id and the stored target model that the migrations runner compares against.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class salesmaninorder : DbMigration
    {
        /// <summary>
        /// The order of the three calls matters: SQL Server checks column names in a procedure body
        /// against existing tables when the procedure is altered, so both procedures come after
        /// AddColumn.
        /// </summary>
        public override void Up()
        {
            // No maxLength or nullable argument is given, so the column is an nvarchar(max) that
            // allows NULL, and every existing order row gets NULL here.
            AddColumn("dbo.Orders", "SaleMenChildCode", c => c.String());
            // The parameter list must match the entity's mapped properties by name, because
            // generated insert calls pass every column; GoldReceive keeps scale 2 while the other
            // decimals use scale 3, so a value like 1.2345 is stored as 1.23 there. After the
            // insert, scope_identity() returns the identity created in this scope, and the last
            // SELECT sends back one row holding the new OrderNo, which the caller reads as the
            // generated key; if the insert wrote no rows, the @@ROWCOUNT checks make it return no
            // row.
            AlterStoredProcedure(
                "dbo.Order_Insert",
                p => new
                    {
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
                    @"INSERT [dbo].[Orders]([OrderDate], [DeliveryDate], [BillNo], [NetPrice], [DiscountPerc], [Discount], [GoldDiscount], [BillInCash], [BillInGold], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [GoldBalance], [Status], [AccountNo], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [StonePrice], [PreviousGold], [AccountMasterId], [SaleMenChildCode], [CashBalance], [BranchId], [UserId])
                      VALUES (@OrderDate, @DeliveryDate, @BillNo, @NetPrice, @DiscountPerc, @Discount, @GoldDiscount, @BillInCash, @BillInGold, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @GoldBalance, @Status, @AccountNo, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @StonePrice, @PreviousGold, @AccountMasterId, @SaleMenChildCode, @CashBalance, @BranchId, @UserId)
                      
                      DECLARE @OrderNo int
                      SELECT @OrderNo = [OrderNo]
                      FROM [dbo].[Orders]
                      WHERE @@ROWCOUNT > 0 AND [OrderNo] = scope_identity()
                      
                      SELECT t0.[OrderNo]
                      FROM [dbo].[Orders] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderNo] = @OrderNo"
            );
            
            // OrderNo selects the row and every other column, including SaleMenChildCode, is
            // overwritten from the parameters, so a caller must send the full current values, not
            // only changed ones. An OrderNo that matches no row updates nothing and returns no
            // result set.
            AlterStoredProcedure(
                "dbo.Order_Update",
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
                    @"UPDATE [dbo].[Orders]
                      SET [OrderDate] = @OrderDate, [DeliveryDate] = @DeliveryDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [BillInCash] = @BillInCash, [BillInGold] = @BillInGold, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [GoldBalance] = @GoldBalance, [Status] = @Status, [AccountNo] = @AccountNo, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [StonePrice] = @StonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [SaleMenChildCode] = @SaleMenChildCode, [CashBalance] = @CashBalance, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([OrderNo] = @OrderNo)"
            );
            
        }
        
        /// <summary>
        /// Any attempt to migrate below this point ends in the exception below, so an earlier
        /// schema has to be reached by other means.
        /// </summary>
        public override void Down()
        {
            // DropColumn only queues an operation for the runner; it is not executed on its own.
            DropColumn("dbo.Orders", "SaleMenChildCode");
            // Throwing ends Down before the queued DropColumn is handed to the runner, so the
            // column is not removed and the procedures keep their altered bodies.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
