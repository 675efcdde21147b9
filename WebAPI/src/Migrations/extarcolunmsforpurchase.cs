/*
 * Adds extra columns to the purchase header and purchase line tables, then rewrites the four
 * stored procedures EF6 uses to insert and update rows in those tables so they read and write the
 * new columns. Up and Down do not touch the database directly. Each call queues an operation, and
 * EF turns the queued list into SQL in the order it was queued. That order puts every new column
 * in place before any procedure that names it is altered. Each procedure's parameter list, its SQL
 * body and the entity properties EF binds by name must stay in step.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class extarcolunmsforpurchase : DbMigration
    {
        /// <summary>
        /// Queues five column additions first and then four procedure rewrites. SQL Server rejects
        /// an ALTER PROCEDURE whose body names a column that a table it uses does not have, so
        /// moving the AlterStoredProcedure calls above the AddColumn calls would make the migration
        /// fail.
        /// </summary>
        public override void Up()
        {
            // A non-nullable decimal(18,3) column stores up to 15 digits before the point and 3
            // after, so 12.3456 is kept as 12.346. Because no default is given, the EF6 SQL Server
            // generator fills existing PurchaseDetails rows with the type's default, 0, so adding
            // it to a populated table still succeeds.
            AddColumn("dbo.PurchaseDetails", "OtherCharges", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Declared as decimal(18,3), the same type the ExtraInt parameter of both
            // PurchaseDetail procedures uses below. Changing the type here means changing it in
            // both parameter lists as well.
            AddColumn("dbo.PurchaseDetails", "ExtraInt", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // With no maxLength this becomes a nullable nvarchar(max) column, so rows that already
            // exist get NULL here rather than an empty string.
            AddColumn("dbo.PurchaseDetails", "ExtraString", c => c.String());
            // On Purchases the column is spelled Extraint, with a lower-case i, while
            // PurchaseDetails uses ExtraInt. The procedures and the property binding use each
            // spelling exactly as written, so keep them as they are when editing either table.
            AddColumn("dbo.Purchases", "Extraint", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Nullable nvarchar(max), like the line-table column above. Existing Purchases rows
            // get NULL.
            AddColumn("dbo.Purchases", "ExtraString", c => c.String());
            // Replaces the body and parameters of the procedure EF calls to insert a
            // PurchaseDetail. Each anonymous-type member becomes an @-parameter of that name and
            // type. The INSERT column list and the VALUES list are matched by position, so a new
            // column must go at the same place in both. After the insert, scope_identity() yields
            // the identity created in this scope, and the final SELECT returns it as a one-row
            // result that EF reads back into the key. For example, if the insert adds one row with
            // key 42, @@ROWCOUNT is 1, the variable becomes 42 and 42 is returned. If no row is
            // inserted, the variable stays NULL and nothing is returned.
            AlterStoredProcedure(
                "dbo.PurchaseDetail_Insert",
                p => new
                    {
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(maxLength: 20),
                        ItemType = p.String(maxLength: 20),
                        ItemId = p.Int(),
                        ItemName = p.String(maxLength: 200),
                        Image = p.String(maxLength: 200),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(maxLength: 20),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        ExtraInt = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(maxLength: 200),
                        ExtraString = p.String(maxLength: 50),
                        Status = p.String(maxLength: 20),
                        ChildCode = p.Int(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 20),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"INSERT [dbo].[PurchaseDetails]([PurchaseId], [UniqueId], [PurchaseLineCode], [ItemType], [ItemId], [ItemName], [Image], [NetWeight], [GrossWeight], [WastegePercent], [TotalWeight], [Purity], [PureWeight], [MakingRate], [MakingType], [StoneWeight], [StonePrice], [ItemRate], [ItemPrice], [TotalMaking], [OtherCharges], [ExtraInt], [Quantity], [Description], [ExtraString], [Status], [ChildCode], [Karat], [TotalPrice], [BranchId], [UserId], [CreatedOn])
                      VALUES (@PurchaseId, @UniqueId, @PurchaseLineCode, @ItemType, @ItemId, @ItemName, @Image, @NetWeight, @GrossWeight, @WastegePercent, @TotalWeight, @Purity, @PureWeight, @MakingRate, @MakingType, @StoneWeight, @StonePrice, @ItemRate, @ItemPrice, @TotalMaking, @OtherCharges, @ExtraInt, @Quantity, @Description, @ExtraString, @Status, @ChildCode, @Karat, @TotalPrice, @BranchId, @UserId, @CreatedOn)
                      
                      DECLARE @PurcahseDetailId int
                      SELECT @PurcahseDetailId = [PurcahseDetailId]
                      FROM [dbo].[PurchaseDetails]
                      WHERE @@ROWCOUNT > 0 AND [PurcahseDetailId] = scope_identity()
                      
                      SELECT t0.[PurcahseDetailId]
                      FROM [dbo].[PurchaseDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurcahseDetailId] = @PurcahseDetailId"
            );
            
            // Replaces the procedure EF calls to update a PurchaseDetail. @PurcahseDetailId,
            // spelled as it stands, picks the row by key. Every other column is overwritten from
            // its parameter, so the whole row is rewritten on each update, including CreatedOn. No
            // result set is returned. A parameter added to the list but not to the SET clause
            // would be accepted and then ignored.
            AlterStoredProcedure(
                "dbo.PurchaseDetail_Update",
                p => new
                    {
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(maxLength: 20),
                        ItemType = p.String(maxLength: 20),
                        ItemId = p.Int(),
                        ItemName = p.String(maxLength: 200),
                        Image = p.String(maxLength: 200),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(maxLength: 20),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        ExtraInt = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(maxLength: 200),
                        ExtraString = p.String(maxLength: 50),
                        Status = p.String(maxLength: 20),
                        ChildCode = p.Int(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 20),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"UPDATE [dbo].[PurchaseDetails]
                      SET [PurchaseId] = @PurchaseId, [UniqueId] = @UniqueId, [PurchaseLineCode] = @PurchaseLineCode, [ItemType] = @ItemType, [ItemId] = @ItemId, [ItemName] = @ItemName, [Image] = @Image, [NetWeight] = @NetWeight, [GrossWeight] = @GrossWeight, [WastegePercent] = @WastegePercent, [TotalWeight] = @TotalWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [TotalMaking] = @TotalMaking, [OtherCharges] = @OtherCharges, [ExtraInt] = @ExtraInt, [Quantity] = @Quantity, [Description] = @Description, [ExtraString] = @ExtraString, [Status] = @Status, [ChildCode] = @ChildCode, [Karat] = @Karat, [TotalPrice] = @TotalPrice, [BranchId] = @BranchId, [UserId] = @UserId, [CreatedOn] = @CreatedOn
                      WHERE ([PurcahseDetailId] = @PurcahseDetailId)"
            );
            
            // Replaces the insert procedure for Purchases. Extraint and ExtraString now sit
            // between Extra and Status in the parameter list, the column list and VALUES, and the
            // two lists line up by position. As in the line-table insert, the new PurchaseId is
            // found through scope_identity(). It is returned only when the INSERT affected a row,
            // because each @@ROWCOUNT test reads the count of the statement just before it.
            AlterStoredProcedure(
                "dbo.Purchase_Insert",
                p => new
                    {
                        PurchaseNo = p.Int(),
                        BillNo = p.String(maxLength: 20),
                        PurchaseDate = p.DateTime(),
                        AccountNo = p.String(maxLength: 20),
                        AccountName = p.String(maxLength: 100),
                        RateCode = p.String(maxLength: 20),
                        GoldRate = p.Decimal(precision: 18, scale: 3),
                        RefrenceNo = p.String(maxLength: 50),
                        Description = p.String(maxLength: 200),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchasePureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchaseSilverWeight = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(maxLength: 20),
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
                        Extra = p.Decimal(precision: 18, scale: 3),
                        Extraint = p.Decimal(precision: 18, scale: 3),
                        ExtraString = p.String(maxLength: 50),
                        Status = p.String(maxLength: 20),
                        Karat = p.String(maxLength: 20),
                        CurrencyCode = p.String(maxLength: 20),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        TypeCode = p.String(maxLength: 20),
                        CreatedOn = p.DateTime(),
                        AccountMasterId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 20),
                    },
                body:
                    @"INSERT [dbo].[Purchases]([PurchaseNo], [BillNo], [PurchaseDate], [AccountNo], [AccountName], [RateCode], [GoldRate], [RefrenceNo], [Description], [TotalQty], [TotalWeight], [TotalPureWeight], [TotalPurchasePureWeight], [TotalSilverWeight], [TotalPurchaseSilverWeight], [PaymentUnit], [GoldPrice], [TotalMaking], [TotalPrice], [PreviousGold], [PreviousCash], [BillinGold], [PurchaseBillinGold], [RemainingCashBalance], [RemainingGoldBalance], [BillinCash], [PurchaseBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [vat], [Extra], [Extraint], [ExtraString], [Status], [Karat], [CurrencyCode], [TotalStonePrice], [TypeCode], [CreatedOn], [AccountMasterId], [BranchId], [UserId])
                      VALUES (@PurchaseNo, @BillNo, @PurchaseDate, @AccountNo, @AccountName, @RateCode, @GoldRate, @RefrenceNo, @Description, @TotalQty, @TotalWeight, @TotalPureWeight, @TotalPurchasePureWeight, @TotalSilverWeight, @TotalPurchaseSilverWeight, @PaymentUnit, @GoldPrice, @TotalMaking, @TotalPrice, @PreviousGold, @PreviousCash, @BillinGold, @PurchaseBillinGold, @RemainingCashBalance, @RemainingGoldBalance, @BillinCash, @PurchaseBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @vat, @Extra, @Extraint, @ExtraString, @Status, @Karat, @CurrencyCode, @TotalStonePrice, @TypeCode, @CreatedOn, @AccountMasterId, @BranchId, @UserId)
                      
                      DECLARE @PurchaseId int
                      SELECT @PurchaseId = [PurchaseId]
                      FROM [dbo].[Purchases]
                      WHERE @@ROWCOUNT > 0 AND [PurchaseId] = scope_identity()
                      
                      SELECT t0.[PurchaseId]
                      FROM [dbo].[Purchases] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurchaseId] = @PurchaseId"
            );
            
            // Replaces the update procedure for Purchases. It rewrites every column of the row
            // whose PurchaseId matches, now including Extraint and ExtraString, and returns no
            // rows. The parameter list carries PurchaseId first plus every column in the SET
            // clause, so removing a parameter while its column stays in the SET clause would make
            // the ALTER fail.
            AlterStoredProcedure(
                "dbo.Purchase_Update",
                p => new
                    {
                        PurchaseId = p.Int(),
                        PurchaseNo = p.Int(),
                        BillNo = p.String(maxLength: 20),
                        PurchaseDate = p.DateTime(),
                        AccountNo = p.String(maxLength: 20),
                        AccountName = p.String(maxLength: 100),
                        RateCode = p.String(maxLength: 20),
                        GoldRate = p.Decimal(precision: 18, scale: 3),
                        RefrenceNo = p.String(maxLength: 50),
                        Description = p.String(maxLength: 200),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchasePureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalSilverWeight = p.Decimal(precision: 18, scale: 3),
                        TotalPurchaseSilverWeight = p.Decimal(precision: 18, scale: 3),
                        PaymentUnit = p.String(maxLength: 20),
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
                        Extra = p.Decimal(precision: 18, scale: 3),
                        Extraint = p.Decimal(precision: 18, scale: 3),
                        ExtraString = p.String(maxLength: 50),
                        Status = p.String(maxLength: 20),
                        Karat = p.String(maxLength: 20),
                        CurrencyCode = p.String(maxLength: 20),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        TypeCode = p.String(maxLength: 20),
                        CreatedOn = p.DateTime(),
                        AccountMasterId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 20),
                    },
                body:
                    @"UPDATE [dbo].[Purchases]
                      SET [PurchaseNo] = @PurchaseNo, [BillNo] = @BillNo, [PurchaseDate] = @PurchaseDate, [AccountNo] = @AccountNo, [AccountName] = @AccountName, [RateCode] = @RateCode, [GoldRate] = @GoldRate, [RefrenceNo] = @RefrenceNo, [Description] = @Description, [TotalQty] = @TotalQty, [TotalWeight] = @TotalWeight, [TotalPureWeight] = @TotalPureWeight, [TotalPurchasePureWeight] = @TotalPurchasePureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalPurchaseSilverWeight] = @TotalPurchaseSilverWeight, [PaymentUnit] = @PaymentUnit, [GoldPrice] = @GoldPrice, [TotalMaking] = @TotalMaking, [TotalPrice] = @TotalPrice, [PreviousGold] = @PreviousGold, [PreviousCash] = @PreviousCash, [BillinGold] = @BillinGold, [PurchaseBillinGold] = @PurchaseBillinGold, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [BillinCash] = @BillinCash, [PurchaseBillinCash] = @PurchaseBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [vat] = @vat, [Extra] = @Extra, [Extraint] = @Extraint, [ExtraString] = @ExtraString, [Status] = @Status, [Karat] = @Karat, [CurrencyCode] = @CurrencyCode, [TotalStonePrice] = @TotalStonePrice, [TypeCode] = @TypeCode, [CreatedOn] = @CreatedOn, [AccountMasterId] = @AccountMasterId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([PurchaseId] = @PurchaseId)"
            );
            
        }
        
        /// <summary>
        /// Queues the reverse of the column additions and then stops with an exception. Because EF
        /// collects Down's operations before generating any SQL, the throw means none of these
        /// drops run, and migrating back past this point fails.
        /// </summary>
        public override void Down()
        {
            // Drops are queued in the reverse order of the additions in Up, header table first
            // here because that is how they were listed.
            DropColumn("dbo.Purchases", "ExtraString");
            // Would remove the decimal column added to Purchases. Its values would be lost, since
            // nothing copies them elsewhere first.
            DropColumn("dbo.Purchases", "Extraint");
            // Would remove the nvarchar(max) column from PurchaseDetails.
            DropColumn("dbo.PurchaseDetails", "ExtraString");
            // Would remove the decimal column spelled ExtraInt. It must match the Up spelling
            // exactly for the drop to find the column.
            DropColumn("dbo.PurchaseDetails", "ExtraInt");
            // Would remove OtherCharges, the first column Up added.
            DropColumn("dbo.PurchaseDetails", "OtherCharges");
            // Up altered the procedures but Down has no earlier procedure bodies to restore.
            // Throwing here keeps Down from leaving the tables without these columns while the
            // procedures still name them.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
