/*
 * Changes the DesignId column of dbo.SaleDetailDeleteLogs from decimal(18,3) to int and redefines
 * the table's insert and update stored procedures so their @DesignId parameter is int as well. Up
 * alters the column first and then replaces both procedure definitions in full, keeping every
 * other parameter as before. Each procedure names every column of the table explicitly, so a
 * column added to the table later must also be added to both parameter lists and both SQL bodies.
 * Down converts the column back and then throws, so reverting this migration raises
 * NotSupportedException.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class saleDetailEditLogdesignIddecimaltoint : DbMigration
    {
        /// <summary>
        /// Changes the column type before redefining the procedures that read and write it, so both
        /// procedures end up declaring DesignId with the same int type as the column.
        /// </summary>
        public override void Up()
        {
            // On SQL Server, converting decimal(18,3) to int drops the fraction, so a stored
            // 12.750 becomes 12. A value outside the int range (above 2,147,483,647) makes the
            // ALTER fail, because decimal(18,3) can hold numbers up to about 10^15.
            AlterColumn("dbo.SaleDetailDeleteLogs", "DesignId", c => c.Int());
            // Redefines the insert procedure with the full parameter list. LogId is not a
            // parameter because the table generates it. After the INSERT, scope_identity() returns
            // the key just created in this scope, and the @@ROWCOUNT > 0 check means the key is
            // only read back if the insert added a row. For example, if the new row gets LogId 57,
            // @LogId becomes 57 and the final SELECT returns a one-row result holding 57.
            AlterStoredProcedure(
                "dbo.SaleDetailDeleteLog_Insert",
                p => new
                    {
                        Id = p.Long(),
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 10),
                        UniqueId = p.Int(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TWeight = p.Decimal(precision: 18, scale: 3),
                        AlloyGrams = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Design = p.String(),
                        Karat = p.String(),
                        Description = p.String(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        RateA = p.Decimal(precision: 18, scale: 3),
                        PriceA = p.Decimal(precision: 18, scale: 3),
                        RateD = p.Decimal(precision: 18, scale: 3),
                        PriceD = p.Decimal(precision: 18, scale: 3),
                        SilverSalePrice = p.Decimal(precision: 18, scale: 3),
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        SaleType = p.String(),
                        OrderNo = p.Int(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 2),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                    },
                body:
                    @"INSERT [dbo].[SaleDetailDeleteLogs]([Id], [SalesNo], [TagNo], [UniqueId], [SItemId], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [TWeight], [AlloyGrams], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [Pieces], [Design], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [ItemRate], [ItemPrice], [TotalPrice], [RateA], [PriceA], [RateD], [PriceD], [SilverSalePrice], [DesignId], [ItemType], [Status], [SaleType], [OrderNo], [OtherCharges], [Discount], [CreatedOn], [ChildCode])
                      VALUES (@Id, @SalesNo, @TagNo, @UniqueId, @SItemId, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @TWeight, @AlloyGrams, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @Pieces, @Design, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @ItemRate, @ItemPrice, @TotalPrice, @RateA, @PriceA, @RateD, @PriceD, @SilverSalePrice, @DesignId, @ItemType, @Status, @SaleType, @OrderNo, @OtherCharges, @Discount, @CreatedOn, @ChildCode)
                      
                      DECLARE @LogId bigint
                      SELECT @LogId = [LogId]
                      FROM [dbo].[SaleDetailDeleteLogs]
                      WHERE @@ROWCOUNT > 0 AND [LogId] = scope_identity()
                      
                      SELECT t0.[LogId]
                      FROM [dbo].[SaleDetailDeleteLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[LogId] = @LogId"
            );
            
            // Redefines the update procedure, which overwrites every column from its parameters on
            // the row whose LogId matches. LogId only appears in the WHERE clause and is never
            // set. If no row has that LogId, nothing is changed and no error is raised.
            AlterStoredProcedure(
                "dbo.SaleDetailDeleteLog_Update",
                p => new
                    {
                        LogId = p.Long(),
                        Id = p.Long(),
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 10),
                        UniqueId = p.Int(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TWeight = p.Decimal(precision: 18, scale: 3),
                        AlloyGrams = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Design = p.String(),
                        Karat = p.String(),
                        Description = p.String(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        RateA = p.Decimal(precision: 18, scale: 3),
                        PriceA = p.Decimal(precision: 18, scale: 3),
                        RateD = p.Decimal(precision: 18, scale: 3),
                        PriceD = p.Decimal(precision: 18, scale: 3),
                        SilverSalePrice = p.Decimal(precision: 18, scale: 3),
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        SaleType = p.String(),
                        OrderNo = p.Int(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 2),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[SaleDetailDeleteLogs]
                      SET [Id] = @Id, [SalesNo] = @SalesNo, [TagNo] = @TagNo, [UniqueId] = @UniqueId, [SItemId] = @SItemId, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TWeight] = @TWeight, [AlloyGrams] = @AlloyGrams, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [Pieces] = @Pieces, [Design] = @Design, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [RateA] = @RateA, [PriceA] = @PriceA, [RateD] = @RateD, [PriceD] = @PriceD, [SilverSalePrice] = @SilverSalePrice, [DesignId] = @DesignId, [ItemType] = @ItemType, [Status] = @Status, [SaleType] = @SaleType, [OrderNo] = @OrderNo, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [CreatedOn] = @CreatedOn, [ChildCode] = @ChildCode
                      WHERE ([LogId] = @LogId)"
            );
            
        }
        
        /// <summary>
        /// Reverses only the column change. The procedures cannot be restored here because
        /// scaffolded create and alter procedure operations are not supported in Down.
        /// </summary>
        public override void Down()
        {
            // Restores the column as decimal(18,3) NOT NULL. If any row holds NULL in DesignId,
            // this conversion fails. Whole int values convert exactly, so 12 becomes 12.000.
            AlterColumn("dbo.SaleDetailDeleteLogs", "DesignId", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // The exception is thrown while Down is collecting its operations. Because of this, a
            // downgrade that passes through this migration stops with NotSupportedException and
            // the migration stays applied.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
