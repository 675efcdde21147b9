/*
 * Schema migration that widens the Stocks.TagNo column to 10 characters, adds an OnlineDetails
 * table, and creates insert, update and delete stored procedures for that table. It is one half of
 * a partial class; the other half supplies the migration Id and the Target model snapshot, read
 * from the class's embedded resources. Up must drop the unique index on TagNo before the column is
 * altered and recreate it afterwards, because SQL Server will not alter a column that an index
 * depends on. The Stock_Insert and Stock_Update procedures are redeclared so their TagNo parameter
 * carries the same 10-character limit as the column. Down undoes the schema steps in reverse order
 * and then always throws.
 */
using System;
using System.Data.Entity.Migrations;

namespace WebAPI.Migrations
{
    public partial class updatestocktaglengthandtableonlineDetail : DbMigration
    {
        /// <summary>
        /// Operations run in the order they are declared. The TagNo index is dropped first, the
        /// column is altered, and the index is rebuilt. The new table is created before the
        /// procedures that write to it, and the Stock procedures are re-issued last so they match
        /// the widened column.
        /// </summary>
        public override void Up()
        {
            // The index has to be dropped here because SQL Server refuses to alter a column while
            // an index depends on it. Without this step the AlterColumn below would fail.
            DropIndex("dbo.Stocks", new[] { "TagNo" });
            // Id is an identity primary key, so SQL Server assigns it and callers never supply it.
            // The int, decimal and DateTime columns are declared non-nullable. String columns
            // without a maxLength map to nvarchar(max) and stay nullable. Decimal(18,3) keeps
            // three fractional digits and 15 integer digits, so the largest value is
            // 999999999999999.999. An amount such as 12.3456 is rounded to three places, giving
            // 12.346.
            CreateTable(
                "dbo.OnlineDetails",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PaymentId = c.Int(nullable: false),
                        PaymentType = c.String(),
                        Description = c.String(),
                        Net = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Remarks = c.String(),
                        Date = c.DateTime(nullable: false),
                        ConvertType = c.String(),
                        Vno = c.String(),
                        Status = c.String(),
                        BankId = c.Int(nullable: false),
                        BankAccountHolderId = c.Int(nullable: false),
                        AccountNo = c.String(),
                        TransactionId = c.Int(nullable: false),
                        FormType = c.String(),
                        ChildCode = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The column is widened to 10 characters, so a tag such as "AB12345678" now fits. It
            // stays a nullable nvarchar because nullable: false is not given.
            AlterColumn("dbo.Stocks", "TagNo", c => c.String(maxLength: 10));
            // The unique index is rebuilt on the widened column, so inserting or updating a row to
            // a TagNo that already exists fails. Widening a column cannot create new duplicates,
            // so rebuilding should not fail on rows that already passed the old unique index.
            CreateIndex("dbo.Stocks", "TagNo", unique: true);
            // All columns except the identity Id are inserted. The first SELECT reads back the new
            // row by scope_identity(), which is limited to this scope, so identities generated by
            // triggers are ignored. Its @@ROWCOUNT > 0 guard makes it match nothing when the
            // INSERT affected no rows. The second SELECT returns the generated Id as a result set,
            // but only if the first SELECT found the row. If the insert succeeds, @@ROWCOUNT is 1
            // at each step and one Id is returned. If not, no row is returned.
            CreateStoredProcedure(
                "dbo.OnlineDetail_Insert",
                p => new
                    {
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                    },
                body:
                    @"INSERT [dbo].[OnlineDetails]([PaymentId], [PaymentType], [Description], [Net], [Amount], [Remarks], [Date], [ConvertType], [Vno], [Status], [BankId], [BankAccountHolderId], [AccountNo], [TransactionId], [FormType], [ChildCode])
                      VALUES (@PaymentId, @PaymentType, @Description, @Net, @Amount, @Remarks, @Date, @ConvertType, @Vno, @Status, @BankId, @BankAccountHolderId, @AccountNo, @TransactionId, @FormType, @ChildCode)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[OnlineDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OnlineDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column except Id is overwritten from the parameters, so a caller must pass the
            // full row, not just the changed fields. The WHERE on Id limits the update to one row.
            // An Id with no matching row updates nothing and raises no error.
            CreateStoredProcedure(
                "dbo.OnlineDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[OnlineDetails]
                      SET [PaymentId] = @PaymentId, [PaymentType] = @PaymentType, [Description] = @Description, [Net] = @Net, [Amount] = @Amount, [Remarks] = @Remarks, [Date] = @Date, [ConvertType] = @ConvertType, [Vno] = @Vno, [Status] = @Status, [BankId] = @BankId, [BankAccountHolderId] = @BankAccountHolderId, [AccountNo] = @AccountNo, [TransactionId] = @TransactionId, [FormType] = @FormType, [ChildCode] = @ChildCode
                      WHERE ([Id] = @Id)"
            );
            
            // The row is deleted by primary key alone. An Id that does not exist deletes nothing
            // and raises no error.
            CreateStoredProcedure(
                "dbo.OnlineDetail_Delete",
                p => new
                    {
                        Id = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[OnlineDetails]
                      WHERE ([Id] = @Id)"
            );
            
            // The procedure body is unchanged apart from its parameter list, where TagNo is now
            // declared with maxLength 10 to match the widened column. A narrower parameter would
            // cut off longer tags before they reached the column. As with OnlineDetail_Insert, the
            // new identity is read back by scope_identity() and returned as one StockId row, here
            // as a bigint, only when the insert succeeded.
            AlterStoredProcedure(
                "dbo.Stock_Insert",
                p => new
                    {
                        StockNo = p.Int(),
                        UniqueId = p.Int(),
                        ChildCode = p.String(),
                        TagNo = p.String(maxLength: 10),
                        BarCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        RattiIn = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        DesignId = p.Int(),
                        DesignName = p.String(),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Karat = p.String(),
                        Description = p.String(),
                        StockDate = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        WorkerId = p.Int(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        ItemCost = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        SilverWeight = p.Decimal(precision: 18, scale: 3),
                        RateA = p.Decimal(precision: 18, scale: 3),
                        PriceA = p.Decimal(precision: 18, scale: 3),
                        RateD = p.Decimal(precision: 18, scale: 3),
                        PriceD = p.Decimal(precision: 18, scale: 3),
                        SilverSalePrice = p.Decimal(precision: 18, scale: 3),
                        ItemType = p.String(maxLength: 20),
                        MakingType = p.String(),
                        Status = p.String(),
                        StockType = p.String(),
                        ItemFor = p.String(),
                        Split = p.Boolean(),
                        splitTag = p.String(),
                        OrderNo = p.Int(),
                        OItemId = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        SaleDate = p.DateTime(),
                        DelDate = p.DateTime(),
                        DamDate = p.DateTime(),
                        IndexNo = p.Int(),
                        PStatus = p.Int(),
                        UserId = p.Int(),
                        StoneWeight1 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight2 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight3 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight4 = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[Stocks]([StockNo], [UniqueId], [ChildCode], [TagNo], [BarCode], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [RattiIn], [PureWeight], [TotalWeight], [GrossWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Pieces], [Karat], [Description], [StockDate], [CreatedOn], [WorkerId], [LakerPerGm], [TotalLaker], [MakingRate], [TotalMaking], [ItemCost], [ItemRate], [ItemPrice], [SilverWeight], [RateA], [PriceA], [RateD], [PriceD], [SilverSalePrice], [ItemType], [MakingType], [Status], [StockType], [ItemFor], [Split], [splitTag], [OrderNo], [OItemId], [OtherCharges], [SaleDate], [DelDate], [DamDate], [IndexNo], [PStatus], [UserId], [StoneWeight1], [StoneWeight2], [StoneWeight3], [StoneWeight4])
                      VALUES (@StockNo, @UniqueId, @ChildCode, @TagNo, @BarCode, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @RattiIn, @PureWeight, @TotalWeight, @GrossWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Pieces, @Karat, @Description, @StockDate, @CreatedOn, @WorkerId, @LakerPerGm, @TotalLaker, @MakingRate, @TotalMaking, @ItemCost, @ItemRate, @ItemPrice, @SilverWeight, @RateA, @PriceA, @RateD, @PriceD, @SilverSalePrice, @ItemType, @MakingType, @Status, @StockType, @ItemFor, @Split, @splitTag, @OrderNo, @OItemId, @OtherCharges, @SaleDate, @DelDate, @DamDate, @IndexNo, @PStatus, @UserId, @StoneWeight1, @StoneWeight2, @StoneWeight3, @StoneWeight4)
                      
                      DECLARE @StockId bigint
                      SELECT @StockId = [StockId]
                      FROM [dbo].[Stocks]
                      WHERE @@ROWCOUNT > 0 AND [StockId] = scope_identity()
                      
                      SELECT t0.[StockId]
                      FROM [dbo].[Stocks] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[StockId] = @StockId"
            );
            
            // StockId is a long (bigint) key that selects the row. Every other column, including
            // TagNo with its new 10-character limit, is overwritten from the parameters, so a
            // caller must supply the full row. A StockId that matches no row updates nothing.
            AlterStoredProcedure(
                "dbo.Stock_Update",
                p => new
                    {
                        StockId = p.Long(),
                        StockNo = p.Int(),
                        UniqueId = p.Int(),
                        ChildCode = p.String(),
                        TagNo = p.String(maxLength: 10),
                        BarCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        RattiIn = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        DesignId = p.Int(),
                        DesignName = p.String(),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Karat = p.String(),
                        Description = p.String(),
                        StockDate = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        WorkerId = p.Int(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        ItemCost = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        SilverWeight = p.Decimal(precision: 18, scale: 3),
                        RateA = p.Decimal(precision: 18, scale: 3),
                        PriceA = p.Decimal(precision: 18, scale: 3),
                        RateD = p.Decimal(precision: 18, scale: 3),
                        PriceD = p.Decimal(precision: 18, scale: 3),
                        SilverSalePrice = p.Decimal(precision: 18, scale: 3),
                        ItemType = p.String(maxLength: 20),
                        MakingType = p.String(),
                        Status = p.String(),
                        StockType = p.String(),
                        ItemFor = p.String(),
                        Split = p.Boolean(),
                        splitTag = p.String(),
                        OrderNo = p.Int(),
                        OItemId = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        SaleDate = p.DateTime(),
                        DelDate = p.DateTime(),
                        DamDate = p.DateTime(),
                        IndexNo = p.Int(),
                        PStatus = p.Int(),
                        UserId = p.Int(),
                        StoneWeight1 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight2 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight3 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight4 = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[Stocks]
                      SET [StockNo] = @StockNo, [UniqueId] = @UniqueId, [ChildCode] = @ChildCode, [TagNo] = @TagNo, [BarCode] = @BarCode, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [RattiIn] = @RattiIn, [PureWeight] = @PureWeight, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Pieces] = @Pieces, [Karat] = @Karat, [Description] = @Description, [StockDate] = @StockDate, [CreatedOn] = @CreatedOn, [WorkerId] = @WorkerId, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [TotalMaking] = @TotalMaking, [ItemCost] = @ItemCost, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [SilverWeight] = @SilverWeight, [RateA] = @RateA, [PriceA] = @PriceA, [RateD] = @RateD, [PriceD] = @PriceD, [SilverSalePrice] = @SilverSalePrice, [ItemType] = @ItemType, [MakingType] = @MakingType, [Status] = @Status, [StockType] = @StockType, [ItemFor] = @ItemFor, [Split] = @Split, [splitTag] = @splitTag, [OrderNo] = @OrderNo, [OItemId] = @OItemId, [OtherCharges] = @OtherCharges, [SaleDate] = @SaleDate, [DelDate] = @DelDate, [DamDate] = @DamDate, [IndexNo] = @IndexNo, [PStatus] = @PStatus, [UserId] = @UserId, [StoneWeight1] = @StoneWeight1, [StoneWeight2] = @StoneWeight2, [StoneWeight3] = @StoneWeight3, [StoneWeight4] = @StoneWeight4
                      WHERE ([StockId] = @StockId)"
            );
            
        }
        
        /// <summary>
        /// The steps reverse those of Up. Procedures are dropped first, the index is dropped before
        /// the column is narrowed, and the index is recreated last. Because the method ends in a
        /// throw, calling it never completes.
        /// </summary>
        public override void Down()
        {
            // The procedures are dropped in the reverse of their creation order, before the table
            // they reference is removed.
            DropStoredProcedure("dbo.OnlineDetail_Delete");
            DropStoredProcedure("dbo.OnlineDetail_Update");
            DropStoredProcedure("dbo.OnlineDetail_Insert");
            // As in Up, the index must be dropped before TagNo can be altered.
            DropIndex("dbo.Stocks", new[] { "TagNo" });
            // Narrowing back to 8 characters can fail if any stored tag is longer than 8
            // characters, such as a 10-character tag written after Up.
            AlterColumn("dbo.Stocks", "TagNo", c => c.String(maxLength: 8));
            // The table is dropped after its procedures, so no procedure is left referring to it.
            DropTable("dbo.OnlineDetails");
            // The unique index is recreated on the narrowed column so that TagNo uniqueness holds
            // again.
            CreateIndex("dbo.Stocks", "TagNo", unique: true);
            
            // This exception is thrown unconditionally, so rolling back past this migration stops
            // with this error. None of the lines above reverse the changes Up made to Stock_Insert
            // and Stock_Update.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
