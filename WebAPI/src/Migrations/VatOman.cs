/*
 * Adds a vat decimal column and a free-text Extra column to the Orders, Purchases and Sales
 * tables, and changes Sales.PreviousGold to decimal(18,2). It then rewrites the insert and update
 * stored procedures of those three tables so the new columns are written through them. Up makes
 * the schema changes first and the procedure rewrites second, because each new procedure body
 * names vat and Extra. The insert procedures return the new row's identity key as a one-row result
 * set. The update procedures overwrite every listed column of the row whose key matches.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class VatOman : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Run by the Entity Framework migrations runner when this migration is applied. The order
        /// inside matters: SQL Server checks column names in a procedure body against existing
        /// tables when the procedure is altered. Every AlterStoredProcedure call below would
        /// therefore fail if it ran before the AddColumn calls that create vat and Extra.
        /// </summary>
        public override void Up()
        {
            // decimal(18,3) keeps at most 15 digits before the point and 3 after, so a value such
            // as 1.2345 is stored as 1.235. The column is NOT NULL, so every row already in Orders
            // needs a value when it is added. Entity Framework's SQL Server generator supplies the
            // type's default, zero, for a non-nullable column added without an explicit default.
            AddColumn("dbo.Orders", "vat", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // String() with no maximum length and no nullable argument becomes a nullable
            // nvarchar(max) on SQL Server. Existing Orders rows hold NULL here until a procedure
            // writes them.
            AddColumn("dbo.Orders", "Extra", c => c.String());
            // Same vat shape as on Orders, decimal(18,3) and not null. This keeps the
            // Purchase_Insert and Purchase_Update parameters below, declared with the same
            // precision and scale, in line with the column they write.
            AddColumn("dbo.Purchases", "vat", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Nullable nvarchar(max), as on Orders. It receives the @Extra parameter of the
            // purchase procedures below.
            AddColumn("dbo.Purchases", "Extra", c => c.String());
            // Same decimal(18,3), not-null vat column for Sales. Sale_Insert and Sale_Update below
            // write it from their @vat parameter.
            AddColumn("dbo.Sales", "vat", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Nullable nvarchar(max) for Sales, written from @Extra by the sale procedures below.
            AddColumn("dbo.Sales", "Extra", c => c.String());
            // Sets Sales.PreviousGold to two decimal places. SQL Server rounds any stored value
            // that has more digits after the point during the change, so 12.345 becomes 12.35. The
            // @PreviousGold parameters of Sale_Insert and Sale_Update below are declared with the
            // same (18,2) shape. A larger scale there would only round again on write.
            AlterColumn("dbo.Sales", "PreviousGold", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Replaces the body of dbo.Order_Insert; each anonymous-type property becomes a
            // procedure parameter of the given SQL type. The INSERT column list and VALUES list
            // pair up by position, so vat and Extra sit in the same slot in both, and a new column
            // must be added to both at the same place. OrdersNo is the identity key and is not
            // inserted; OrderNo is an ordinary column. The key is read back through
            // scope_identity(). For a one-row insert that gives key 42, @@ROWCOUNT is 1, @OrdersNo
            // becomes 42, and the final SELECT returns 42. If no row was inserted, @OrdersNo stays
            // NULL and no row comes back.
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
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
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
                    @"INSERT [dbo].[Orders]([OrderNo], [OrderDate], [DeliveryDate], [BillNo], [NetPrice], [DiscountPerc], [Discount], [GoldDiscount], [BillInCash], [BillInGold], [GoldPayment], [CashPayment], [CashReceive], [vat], [Extra], [GoldReceive], [GoldBalance], [Status], [AccountNo], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [StonePrice], [PreviousGold], [AccountMasterId], [SaleMenChildCode], [CashBalance], [BranchId], [UserId])
                      VALUES (@OrderNo, @OrderDate, @DeliveryDate, @BillNo, @NetPrice, @DiscountPerc, @Discount, @GoldDiscount, @BillInCash, @BillInGold, @GoldPayment, @CashPayment, @CashReceive, @vat, @Extra, @GoldReceive, @GoldBalance, @Status, @AccountNo, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @StonePrice, @PreviousGold, @AccountMasterId, @SaleMenChildCode, @CashBalance, @BranchId, @UserId)
                      
                      DECLARE @OrdersNo int
                      SELECT @OrdersNo = [OrdersNo]
                      FROM [dbo].[Orders]
                      WHERE @@ROWCOUNT > 0 AND [OrdersNo] = scope_identity()
                      
                      SELECT t0.[OrdersNo]
                      FROM [dbo].[Orders] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrdersNo] = @OrdersNo"
            );
            
            // Replaces dbo.Order_Update. @OrdersNo is the key and is used only in the WHERE
            // clause. Every other parameter is assigned to its column, so a caller must pass the
            // full row, unchanged values included, or those columns are overwritten. None of the
            // parameters has a default, so SQL Server rejects a call that leaves any out. OrderNo
            // is set like any other column; changing it does not move the row. A key that matches
            // no row updates nothing, and the procedure itself raises no error.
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
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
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
                      SET [OrderNo] = @OrderNo, [OrderDate] = @OrderDate, [DeliveryDate] = @DeliveryDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [BillInCash] = @BillInCash, [BillInGold] = @BillInGold, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [vat] = @vat, [Extra] = @Extra, [GoldReceive] = @GoldReceive, [GoldBalance] = @GoldBalance, [Status] = @Status, [AccountNo] = @AccountNo, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [StonePrice] = @StonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [SaleMenChildCode] = @SaleMenChildCode, [CashBalance] = @CashBalance, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([OrdersNo] = @OrdersNo)"
            );
            
            // Replaces dbo.Purchase_Insert with the same insert-then-return-key pattern as
            // Order_Insert. Here the identity column is PurchaseId, found through scope_identity()
            // and returned as a single-row result. scope_identity() reads only identities created
            // in this procedure's scope, so an identity generated by a trigger on Purchases would
            // not be returned instead. vat and Extra follow CashBalance in both the column list
            // and VALUES list, keeping their positions paired. CreatedOn comes from the caller
            // like every other value; the body sets no date of its own.
            AlterStoredProcedure(
                "dbo.Purchase_Insert",
                p => new
                    {
                        PurchaseNo = p.Int(),
                        BillNo = p.String(),
                        PurchaseDate = p.DateTime(),
                        AccountNo = p.String(),
                        AccountName = p.String(),
                        RateCode = p.String(),
                        GoldRate = p.Decimal(precision: 18, scale: 3),
                        RefrenceNo = p.String(),
                        Description = p.String(),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchasePureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchaseSilverWeight = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        BillinGold = p.Decimal(precision: 18, scale: 3),
                        PurchaseBillinGold = p.Decimal(precision: 18, scale: 3),
                        RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                        RemainingGoldBalance = p.Decimal(precision: 18, scale: 3),
                        BillinCash = p.Decimal(precision: 18, scale: 3),
                        PurchaseBillinCash = p.Decimal(precision: 18, scale: 3),
                        ReturnBillinCash = p.Decimal(precision: 18, scale: 3),
                        GoldPayment = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        GoldReceive = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        GoldDiscount = p.Decimal(precision: 18, scale: 3),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
                        Status = p.String(),
                        Karat = p.String(),
                        CurrencyCode = p.String(),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        TypeCode = p.String(),
                        CreatedOn = p.DateTime(),
                        AccountMasterId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Purchases]([PurchaseNo], [BillNo], [PurchaseDate], [AccountNo], [AccountName], [RateCode], [GoldRate], [RefrenceNo], [Description], [TotalQty], [TotalWeight], [TotalPureWeight], [TotalPurchasePureWeight], [TotalSilverWeight], [TotalPurchaseSilverWeight], [PaymentUnit], [GoldPrice], [TotalMaking], [TotalPrice], [PreviousGold], [PreviousCash], [BillinGold], [PurchaseBillinGold], [RemainingCashBalance], [RemainingGoldBalance], [BillinCash], [PurchaseBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [vat], [Extra], [Status], [Karat], [CurrencyCode], [TotalStonePrice], [TypeCode], [CreatedOn], [AccountMasterId], [BranchId], [UserId])
                      VALUES (@PurchaseNo, @BillNo, @PurchaseDate, @AccountNo, @AccountName, @RateCode, @GoldRate, @RefrenceNo, @Description, @TotalQty, @TotalWeight, @TotalPureWeight, @TotalPurchasePureWeight, @TotalSilverWeight, @TotalPurchaseSilverWeight, @PaymentUnit, @GoldPrice, @TotalMaking, @TotalPrice, @PreviousGold, @PreviousCash, @BillinGold, @PurchaseBillinGold, @RemainingCashBalance, @RemainingGoldBalance, @BillinCash, @PurchaseBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @vat, @Extra, @Status, @Karat, @CurrencyCode, @TotalStonePrice, @TypeCode, @CreatedOn, @AccountMasterId, @BranchId, @UserId)
                      
                      DECLARE @PurchaseId int
                      SELECT @PurchaseId = [PurchaseId]
                      FROM [dbo].[Purchases]
                      WHERE @@ROWCOUNT > 0 AND [PurchaseId] = scope_identity()
                      
                      SELECT t0.[PurchaseId]
                      FROM [dbo].[Purchases] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurchaseId] = @PurchaseId"
            );
            
            // Replaces dbo.Purchase_Update. @PurchaseId selects the row and is never assigned. All
            // other parameters, including the new @vat and @Extra, overwrite their columns
            // unconditionally. A partial update therefore needs the caller to send the current
            // values for everything it does not mean to change. The parameter names match the
            // column names one-for-one, including RefrenceNo and the BillinGold/BillinCash
            // spellings. A rename on either side has to be made in the parameter list and in the
            // SET clause together.
            AlterStoredProcedure(
                "dbo.Purchase_Update",
                p => new
                    {
                        PurchaseId = p.Int(),
                        PurchaseNo = p.Int(),
                        BillNo = p.String(),
                        PurchaseDate = p.DateTime(),
                        AccountNo = p.String(),
                        AccountName = p.String(),
                        RateCode = p.String(),
                        GoldRate = p.Decimal(precision: 18, scale: 3),
                        RefrenceNo = p.String(),
                        Description = p.String(),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchasePureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchaseSilverWeight = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        BillinGold = p.Decimal(precision: 18, scale: 3),
                        PurchaseBillinGold = p.Decimal(precision: 18, scale: 3),
                        RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                        RemainingGoldBalance = p.Decimal(precision: 18, scale: 3),
                        BillinCash = p.Decimal(precision: 18, scale: 3),
                        PurchaseBillinCash = p.Decimal(precision: 18, scale: 3),
                        ReturnBillinCash = p.Decimal(precision: 18, scale: 3),
                        GoldPayment = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        GoldReceive = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        GoldDiscount = p.Decimal(precision: 18, scale: 3),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
                        Status = p.String(),
                        Karat = p.String(),
                        CurrencyCode = p.String(),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        TypeCode = p.String(),
                        CreatedOn = p.DateTime(),
                        AccountMasterId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Purchases]
                      SET [PurchaseNo] = @PurchaseNo, [BillNo] = @BillNo, [PurchaseDate] = @PurchaseDate, [AccountNo] = @AccountNo, [AccountName] = @AccountName, [RateCode] = @RateCode, [GoldRate] = @GoldRate, [RefrenceNo] = @RefrenceNo, [Description] = @Description, [TotalQty] = @TotalQty, [TotalWeight] = @TotalWeight, [TotalPureWeight] = @TotalPureWeight, [TotalPurchasePureWeight] = @TotalPurchasePureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalPurchaseSilverWeight] = @TotalPurchaseSilverWeight, [PaymentUnit] = @PaymentUnit, [GoldPrice] = @GoldPrice, [TotalMaking] = @TotalMaking, [TotalPrice] = @TotalPrice, [PreviousGold] = @PreviousGold, [PreviousCash] = @PreviousCash, [BillinGold] = @BillinGold, [PurchaseBillinGold] = @PurchaseBillinGold, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [BillinCash] = @BillinCash, [PurchaseBillinCash] = @PurchaseBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [vat] = @vat, [Extra] = @Extra, [Status] = @Status, [Karat] = @Karat, [CurrencyCode] = @CurrencyCode, [TotalStonePrice] = @TotalStonePrice, [TypeCode] = @TypeCode, [CreatedOn] = @CreatedOn, [AccountMasterId] = @AccountMasterId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([PurchaseId] = @PurchaseId)"
            );
            
            // Replaces dbo.Sale_Insert. The identity key is SalesNo, while SaleNo is an ordinary
            // column that is inserted from the caller's value; the two differ by one letter. After
            // the INSERT, scope_identity() gives the new SalesNo, which the last SELECT returns as
            // one row, or no row if nothing was inserted. @PreviousGold is declared decimal(18,2)
            // to match the column changed above, so a value passed as 5.125 arrives as 5.13.
            // OrderNo is also written here, tying a sale row to an order number.
            AlterStoredProcedure(
                "dbo.Sale_Insert",
                p => new
                    {
                        SaleNo = p.Int(),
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
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
                        PreviousGold = p.Decimal(precision: 18, scale: 2),
                        AccountMasterId = p.Int(),
                        OrderNo = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Sales]([SaleNo], [SalesDate], [BillNo], [NetPrice], [BillinGold], [SaleBillinGold], [BillinCash], [SaleBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [RemainingCashBalance], [RemainingGoldBalance], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [Status], [CreatedOn], [AccountNo], [SaleMenChildCode], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSaleTotalWeight], [TotalSilverWeight], [TotalSaleSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [TotalStonePrice], [vat], [Extra], [PreviousGold], [AccountMasterId], [OrderNo], [BranchId], [UserId])
                      VALUES (@SaleNo, @SalesDate, @BillNo, @NetPrice, @BillinGold, @SaleBillinGold, @BillinCash, @SaleBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @RemainingCashBalance, @RemainingGoldBalance, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @Status, @CreatedOn, @AccountNo, @SaleMenChildCode, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSaleTotalWeight, @TotalSilverWeight, @TotalSaleSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @TotalStonePrice, @vat, @Extra, @PreviousGold, @AccountMasterId, @OrderNo, @BranchId, @UserId)
                      
                      DECLARE @SalesNo int
                      SELECT @SalesNo = [SalesNo]
                      FROM [dbo].[Sales]
                      WHERE @@ROWCOUNT > 0 AND [SalesNo] = scope_identity()
                      
                      SELECT t0.[SalesNo]
                      FROM [dbo].[Sales] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[SalesNo] = @SalesNo"
            );
            
            // Replaces dbo.Sale_Update. @SalesNo is the key and appears only in the WHERE clause.
            // @SaleNo is written like any other column, so the two must not be swapped by a
            // caller. Each column, including vat, Extra and the two-decimal PreviousGold, is
            // overwritten from its parameter. That means the full current row has to be supplied.
            // A SalesNo that matches no row changes nothing without an error from the procedure.
            AlterStoredProcedure(
                "dbo.Sale_Update",
                p => new
                    {
                        SalesNo = p.Int(),
                        SaleNo = p.Int(),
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
                        vat = p.Decimal(precision: 18, scale: 3),
                        Extra = p.String(),
                        PreviousGold = p.Decimal(precision: 18, scale: 2),
                        AccountMasterId = p.Int(),
                        OrderNo = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Sales]
                      SET [SaleNo] = @SaleNo, [SalesDate] = @SalesDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [BillinGold] = @BillinGold, [SaleBillinGold] = @SaleBillinGold, [BillinCash] = @BillinCash, [SaleBillinCash] = @SaleBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [Status] = @Status, [CreatedOn] = @CreatedOn, [AccountNo] = @AccountNo, [SaleMenChildCode] = @SaleMenChildCode, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSaleTotalWeight] = @TotalSaleTotalWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalSaleSilverWeight] = @TotalSaleSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [TotalStonePrice] = @TotalStonePrice, [vat] = @vat, [Extra] = @Extra, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [OrderNo] = @OrderNo, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([SalesNo] = @SalesNo)"
            );
            
        }
    }
}
