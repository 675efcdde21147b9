/*
 * Adds a nullable text column ItemPriceD to the Stocks table and rebuilds the two stored
 * procedures that Entity Framework calls to insert and update stock rows, so that both read and
 * write the new column. Up first adds the column and then replaces each procedure's parameter list
 * and body, with ItemPriceD placed between ItemPrice and SilverWeight. The insert procedure
 * returns the new row's identity, and the update procedure writes every column by key. Down is not
 * a working reverse step, because it ends by throwing.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class additemPriceDinstocks : DbMigration
    {
        /// <summary>
        /// Order matters here: both procedure bodies name [ItemPriceD], so the column is added
        /// before either procedure is altered. Each AlterStoredProcedure call replaces the whole
        /// procedure, so its parameter list and body must name every mapped Stocks column, not only
        /// the new one.
        /// </summary>
        public override void Up()
        {
            // c.String() with no length or nullability options gives an unbounded nullable Unicode
            // column, so existing rows get NULL for ItemPriceD and no default value is needed.
            // Unlike the neighbouring PriceD and RateD, which are decimals, this value is stored
            // as text.
            AddColumn("dbo.Stocks", "ItemPriceD", c => c.String());
            // The anonymous object defines the procedure's parameters; each property name becomes
            // an @-parameter of the same name that the body below uses. Decimal parameters are
            // declared with precision 18 and scale 3, so a value such as 12.3456 reaches the table
            // as 12.346. TagNo is limited to 10 characters and ItemType to 20.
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
                        ItemPriceD = p.String(),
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
                        StoneWeight1 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight2 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight3 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight4 = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Stocks]([StockNo], [UniqueId], [ChildCode], [TagNo], [BarCode], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [RattiIn], [PureWeight], [TotalWeight], [GrossWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Pieces], [Karat], [Description], [StockDate], [CreatedOn], [WorkerId], [LakerPerGm], [TotalLaker], [MakingRate], [TotalMaking], [ItemCost], [ItemRate], [ItemPrice], [ItemPriceD], [SilverWeight], [RateA], [PriceA], [RateD], [PriceD], [SilverSalePrice], [ItemType], [MakingType], [Status], [StockType], [ItemFor], [Split], [splitTag], [OrderNo], [OItemId], [OtherCharges], [SaleDate], [DelDate], [DamDate], [IndexNo], [PStatus], [StoneWeight1], [StoneWeight2], [StoneWeight3], [StoneWeight4], [BranchId], [UserId])
                      VALUES (@StockNo, @UniqueId, @ChildCode, @TagNo, @BarCode, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @RattiIn, @PureWeight, @TotalWeight, @GrossWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Pieces, @Karat, @Description, @StockDate, @CreatedOn, @WorkerId, @LakerPerGm, @TotalLaker, @MakingRate, @TotalMaking, @ItemCost, @ItemRate, @ItemPrice, @ItemPriceD, @SilverWeight, @RateA, @PriceA, @RateD, @PriceD, @SilverSalePrice, @ItemType, @MakingType, @Status, @StockType, @ItemFor, @Split, @splitTag, @OrderNo, @OItemId, @OtherCharges, @SaleDate, @DelDate, @DamDate, @IndexNo, @PStatus, @StoneWeight1, @StoneWeight2, @StoneWeight3, @StoneWeight4, @BranchId, @UserId)
                      
                      DECLARE @StockId bigint
                      SELECT @StockId = [StockId]
                      FROM [dbo].[Stocks]
                      WHERE @@ROWCOUNT > 0 AND [StockId] = scope_identity()
                      
                      SELECT t0.[StockId]
                      FROM [dbo].[Stocks] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[StockId] = @StockId"
            );
            
            // The update procedure has the same parameters as the insert, plus StockId declared as
            // a long to match the bigint key. Its SET list writes every column from its parameter,
            // so a caller that passes null for ItemPriceD clears any stored value rather than
            // keeping it. Only the row whose StockId matches is changed, and nothing is returned.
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
                        ItemPriceD = p.String(),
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
                        StoneWeight1 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight2 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight3 = p.Decimal(precision: 18, scale: 3),
                        StoneWeight4 = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Stocks]
                      SET [StockNo] = @StockNo, [UniqueId] = @UniqueId, [ChildCode] = @ChildCode, [TagNo] = @TagNo, [BarCode] = @BarCode, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [RattiIn] = @RattiIn, [PureWeight] = @PureWeight, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Pieces] = @Pieces, [Karat] = @Karat, [Description] = @Description, [StockDate] = @StockDate, [CreatedOn] = @CreatedOn, [WorkerId] = @WorkerId, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [TotalMaking] = @TotalMaking, [ItemCost] = @ItemCost, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [ItemPriceD] = @ItemPriceD, [SilverWeight] = @SilverWeight, [RateA] = @RateA, [PriceA] = @PriceA, [RateD] = @RateD, [PriceD] = @PriceD, [SilverSalePrice] = @SilverSalePrice, [ItemType] = @ItemType, [MakingType] = @MakingType, [Status] = @Status, [StockType] = @StockType, [ItemFor] = @ItemFor, [Split] = @Split, [splitTag] = @splitTag, [OrderNo] = @OrderNo, [OItemId] = @OItemId, [OtherCharges] = @OtherCharges, [SaleDate] = @SaleDate, [DelDate] = @DelDate, [DamDate] = @DamDate, [IndexNo] = @IndexNo, [PStatus] = @PStatus, [StoneWeight1] = @StoneWeight1, [StoneWeight2] = @StoneWeight2, [StoneWeight3] = @StoneWeight3, [StoneWeight4] = @StoneWeight4, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([StockId] = @StockId)"
            );
            
        }
        
        /// <summary>
        /// Down removes the added column, but it does not rebuild the two procedures in their
        /// earlier form without ItemPriceD.
        /// </summary>
        public override void Down()
        {
            // This call only records a drop operation. The exception thrown on the next line
            // leaves Down before the recorded operations are turned into SQL, so a downgrade past
            // this migration stops with that error and the column stays in place.
            DropColumn("dbo.Stocks", "ItemPriceD");
            // The message says that create or alter procedure operations are not generated for
            // down methods. Going back to the earlier procedure bodies therefore needs its own SQL
            // that redefines them without ItemPriceD.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
