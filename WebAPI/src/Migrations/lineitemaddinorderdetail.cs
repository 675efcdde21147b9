/*
 * Adds a nullable LineItemId text column to the OrderDetails table and redefines the
 * OrderDetail_Insert and OrderDetail_Update stored procedures so they read and write it. Entity
 * Framework uses these procedures to save OrderDetail rows. Up first adds the column, and only
 * then alters the procedures, because their SQL bodies refer to it. Down removes the column again.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class lineitemaddinorderdetail : DbMigration
    {
        /// <summary>
        /// The steps run in the order listed. The column must exist before either procedure body
        /// that names [LineItemId] is applied.
        /// </summary>
        public override void Up()
        {
            // String maps to a nullable nvarchar(max) column on SQL Server. Rows that already
            // exist get NULL, so readers of LineItemId must expect missing values.
            AddColumn("dbo.OrderDetails", "LineItemId", c => c.String());
            // AlterStoredProcedure replaces the whole procedure. That is why every column is
            // listed again, not just LineItemId; a column left off here would no longer be written
            // on insert. Each anonymous-type member becomes a parameter, and its name must match
            // an @ name in the body. Decimal(18, 3) keeps 15 integer digits and 3 decimals, so
            // 12.3456 arrives as 12.346. OtherCharges and ItemRate use scale 2, so 5.678 arrives
            // as 5.68. The body inserts the row and stores the new identity from scope_identity()
            // in @OrderDetailId. It then selects that value back so Entity Framework can set the
            // generated key on the entity; for example, an insert given identity 42 returns a
            // single row holding 42. Each @@ROWCOUNT > 0 test looks at the statement just before
            // it. If the insert added nothing, neither select returns a row.
            AlterStoredProcedure(
                "dbo.OrderDetail_Insert",
                p => new
                    {
                        OrderNo = p.Int(),
                        LineItemId = p.String(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.String(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Int(),
                        DesignId = p.String(),
                        DesignName = p.String(),
                        Karat = p.String(),
                        Description = p.String(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        RatePerGm = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"INSERT [dbo].[OrderDetails]([OrderNo], [LineItemId], [TagNo], [SItemId], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount], [ItemRate])
                      VALUES (@OrderNo, @LineItemId, @TagNo, @SItemId, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount, @ItemRate)
                      
                      DECLARE @OrderDetailId bigint
                      SELECT @OrderDetailId = [OrderDetailId]
                      FROM [dbo].[OrderDetails]
                      WHERE @@ROWCOUNT > 0 AND [OrderDetailId] = scope_identity()
                      
                      SELECT t0.[OrderDetailId]
                      FROM [dbo].[OrderDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderDetailId] = @OrderDetailId"
            );
            
            // The update also sets every column from its parameters, so a caller must pass the
            // current value of each field, not only the changed ones. The row is found only by
            // OrderDetailId, declared as Long to match the bigint key, and OrderDetailId itself is
            // never changed. When no row has that key, the statement changes nothing.
            AlterStoredProcedure(
                "dbo.OrderDetail_Update",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        LineItemId = p.String(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.String(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Int(),
                        DesignId = p.String(),
                        DesignName = p.String(),
                        Karat = p.String(),
                        Description = p.String(),
                        LakerPerGm = p.Decimal(precision: 18, scale: 3),
                        TotalLaker = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        RatePerGm = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetails]
                      SET [OrderNo] = @OrderNo, [LineItemId] = @LineItemId, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [ItemRate] = @ItemRate
                      WHERE ([OrderDetailId] = @OrderDetailId)"
            );
            
        }
        
        /// <summary>
        /// Reverses the schema change made by Up.
        /// </summary>
        public override void Down()
        {
            // Dropping the column discards any LineItemId values that have been stored.
            DropColumn("dbo.OrderDetails", "LineItemId");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
