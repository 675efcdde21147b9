/*
 * Moves the order-detail schema forward by one step. Up adds an OrderImages table linked to
 * OrderDetails, adds OtherCharges, ItemRate and DesignName columns, copies each row's Design text
 * into DesignName before dropping Design, and then creates or rewrites the stored procedures that
 * insert, update and delete rows in these tables. Calls such as CreateTable, AddColumn and Sql
 * only record an operation; the migrations runner executes the recorded list afterwards in the
 * order it was built, so the order of calls here is the order of the SQL. Down reverses the table
 * and column changes and drops the three new procedures, then throws.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addFeildinOrderDetailaddtableOrderImage : DbMigration
    {
        /// <summary>
        /// The steps are ordered so that each one finds what it needs: the new table and columns
        /// first, then the copy, then the drops, and the procedures last. The altered procedures
        /// name DesignName and OtherCharges, which exist only after the AddColumn steps, and they
        /// no longer name Design, which is gone by the time they are rewritten.
        /// </summary>
        public override void Up()
        {
            // OrderImageId is the identity primary key. OrderDetail_OrderDetailId is a nullable
            // long with a foreign key and an index to OrderDetails, so an image row may exist with
            // no order detail. OrderId is a nullable int with no foreign key or index declared
            // here, so the database does not check its values. IsMain is the only non-null data
            // column. TagNo and ImageName are nullable strings.
            CreateTable(
                "dbo.OrderImages",
                c => new
                    {
                        OrderImageId = c.Int(nullable: false, identity: true),
                        TagNo = c.String(),
                        ImageName = c.String(),
                        IsMain = c.Boolean(nullable: false),
                        OrderId = c.Int(),
                        OrderDetail_OrderDetailId = c.Long(),
                    })
                .PrimaryKey(t => t.OrderImageId)
                .ForeignKey("dbo.OrderDetails", t => t.OrderDetail_OrderDetailId)
                .Index(t => t.OrderDetail_OrderDetailId);
            
            // A nullable string, so existing delete-log rows start with null here until the UPDATE
            // below fills it from Design.
            AddColumn("dbo.OrderDetailDeleteLogs", "DesignName", c => c.String());
            // Non-nullable decimal(18,2) added to a table that may already hold rows. The EF6 SQL
            // Server generator gives such a column the CLR default as its default, so existing
            // rows get 0. Its scale is 2, while most amounts in the procedures below use scale 3.
            AddColumn("dbo.OrderDetailDeleteLogs", "OtherCharges", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // The edit-log table gets the same pair of columns as the delete-log table, so both
            // log tables keep matching shapes for the log procedures rewritten below.
            AddColumn("dbo.OrderDetailEditLogs", "DesignName", c => c.String());
            // As with the delete logs, existing edit-log rows get 0 for this non-nullable column.
            AddColumn("dbo.OrderDetailEditLogs", "OtherCharges", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Existing order-detail rows get 0 for OtherCharges, since the column is non-nullable
            // with no default value given here.
            AddColumn("dbo.OrderDetails", "OtherCharges", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // ItemRate exists only on OrderDetails. Neither log table gets it, and the log
            // procedures below take no ItemRate parameter. Existing rows get 0.
            AddColumn("dbo.OrderDetails", "ItemRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // DesignName has to exist before the UPDATE that fills it, and that UPDATE has to run
            // before Design is dropped, because Design is the only source of the values.
            AddColumn("dbo.OrderDetails", "DesignName", c => c.String());
            // There is no WHERE clause, so every row is written. A row with Design 'Ring-A' ends
            // with DesignName 'Ring-A', and a row whose Design is null ends with a null
            // DesignName. The raw SQL runs at this point in the recorded sequence, after the
            // AddColumn steps above.
            Sql("UPDATE [dbo].[OrderDetails] SET [DesignName] = [Design]");
            // The same whole-table copy for the delete logs, so historical log rows keep their
            // design text under the new column name.
            Sql("UPDATE [dbo].[OrderDetailDeleteLogs] SET [DesignName] = [Design]");
            // The same whole-table copy for the edit logs. All three copies run before any of the
            // three Design drops.
            Sql("UPDATE [dbo].[OrderDetailEditLogs] SET [DesignName] = [Design]");
            // Design is copied into DesignName above on every existing row, so once these three
            // drops run the old Design values remain available in DesignName.
            DropColumn("dbo.OrderDetailDeleteLogs", "Design");
            DropColumn("dbo.OrderDetailEditLogs", "Design");
            // The OrderDetails drop is the last schema change, and the OrderImages insert
            // procedure that begins on this line comes after it. The procedure takes every column
            // except the identity key. After the INSERT, the first SELECT stores scope_identity()
            // in @OrderImageId. In its WHERE, @@ROWCOUNT is the INSERT's count. In the second
            // SELECT's WHERE, @@ROWCOUNT is the first SELECT's count. For one inserted row that
            // gets key 42, both counts are 1 and the result set is the single value 42, which EF
            // reads back as the generated key. If nothing was inserted, the result set is empty.
            DropColumn("dbo.OrderDetails", "Design"); CreateStoredProcedure(
                "dbo.OrderImages_Insert",
                p => new
                    {
                        TagNo = p.String(),
                        ImageName = p.String(),
                        IsMain = p.Boolean(),
                        OrderId = p.Int(),
                        OrderDetail_OrderDetailId = p.Long(),
                    },
                body:
                    @"INSERT [dbo].[OrderImages]([TagNo], [ImageName], [IsMain], [OrderId], [OrderDetail_OrderDetailId])
                      VALUES (@TagNo, @ImageName, @IsMain, @OrderId, @OrderDetail_OrderDetailId)
                      
                      DECLARE @OrderImageId int
                      SELECT @OrderImageId = [OrderImageId]
                      FROM [dbo].[OrderImages]
                      WHERE @@ROWCOUNT > 0 AND [OrderImageId] = scope_identity()
                      
                      SELECT t0.[OrderImageId]
                      FROM [dbo].[OrderImages] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderImageId] = @OrderImageId"
            );
            
            // Overwrites every non-key column, including the foreign key, with the parameter
            // values, and matches the row only on OrderImageId. A null parameter writes null into
            // a nullable column. An OrderImageId that matches no row changes nothing, and the SQL
            // itself raises no error.
            CreateStoredProcedure(
                "dbo.OrderImages_Update",
                p => new
                    {
                        OrderImageId = p.Int(),
                        TagNo = p.String(),
                        ImageName = p.String(),
                        IsMain = p.Boolean(),
                        OrderId = p.Int(),
                        OrderDetail_OrderDetailId = p.Long(),
                    },
                body:
                    @"UPDATE [dbo].[OrderImages]
                      SET [TagNo] = @TagNo, [ImageName] = @ImageName, [IsMain] = @IsMain, [OrderId] = @OrderId, [OrderDetail_OrderDetailId] = @OrderDetail_OrderDetailId
                      WHERE ([OrderImageId] = @OrderImageId)"
            );
            
            // Deletes a row only when both the key and the foreign key match, and it treats null
            // as equal to null for the foreign key. With OrderImageId 5 and a stored null
            // OrderDetail_OrderDetailId, passing 5 and null deletes the row, but passing 5 and 7
            // deletes nothing. With a stored 7, only 5 and 7 match. The image's other columns play
            // no part in the match.
            CreateStoredProcedure(
                "dbo.OrderImages_Delete",
                p => new
                    {
                        OrderImageId = p.Int(),
                        OrderDetail_OrderDetailId = p.Long(),
                    },
                body:
                    @"DELETE [dbo].[OrderImages]
                      WHERE (([OrderImageId] = @OrderImageId) AND (([OrderDetail_OrderDetailId] = @OrderDetail_OrderDetailId) OR ([OrderDetail_OrderDetailId] IS NULL AND @OrderDetail_OrderDetailId IS NULL)))"
            );
            
            // Rewritten so the delete log stores DesignName and OtherCharges and no longer names
            // the dropped Design column. The parameter list, the INSERT column list and the VALUES
            // list must stay in the same order with the same names, because the SQL pairs them by
            // position. The procedure returns the new bigint Id through the same scope_identity
            // and @@ROWCOUNT pattern as the image insert. It takes no ItemName or ItemRate.
            AlterStoredProcedure(
                "dbo.OrderDetailDeleteLog_Insert",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[OrderDetailDeleteLogs]([OrderDetailId], [OrderNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [DesignId], [ItemType], [Status], [OtherCharges], [Discount])
                      VALUES (@OrderDetailId, @OrderNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @DesignId, @ItemType, @Status, @OtherCharges, @Discount)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[OrderDetailDeleteLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OrderDetailDeleteLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Overwrites every column of the delete-log row whose Id matches, DesignName and
            // OtherCharges included. The parameters mirror the insert procedure plus Id, so a
            // column added to one of these two procedures needs the same change in the other and
            // in the table.
            AlterStoredProcedure(
                "dbo.OrderDetailDeleteLog_Update",
                p => new
                    {
                        Id = p.Long(),
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailDeleteLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [DesignId] = @DesignId, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount
                      WHERE ([Id] = @Id)"
            );
            
            // Has the same parameters and SQL as the delete-log insert but targets
            // OrderDetailEditLogs. The two log tables got identical column changes in this step,
            // so the procedures are kept alike. It returns the new Id as a single-column result.
            AlterStoredProcedure(
                "dbo.OrderDetailEditLog_Insert",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[OrderDetailEditLogs]([OrderDetailId], [OrderNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [DesignId], [ItemType], [Status], [OtherCharges], [Discount])
                      VALUES (@OrderDetailId, @OrderNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @DesignId, @ItemType, @Status, @OtherCharges, @Discount)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[OrderDetailEditLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OrderDetailEditLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Has the same shape as the delete-log update but works on the edit-log table. Every
            // listed column is overwritten for the row whose Id matches, and a missing Id changes
            // nothing.
            AlterStoredProcedure(
                "dbo.OrderDetailEditLog_Update",
                p => new
                    {
                        Id = p.Long(),
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailEditLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [DesignId] = @DesignId, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount
                      WHERE ([Id] = @Id)"
            );
            
            // OrderDetail_Insert now writes the three columns added in this step: OtherCharges,
            // ItemRate and DesignName. It takes ItemName, which the log procedures do not. It has
            // no OrderDetailId parameter because that column is the identity. The new bigint key
            // is selected back as the result set. ItemRate and OtherCharges are passed at scale 2
            // to match their columns.
            AlterStoredProcedure(
                "dbo.OrderDetail_Insert",
                p => new
                    {
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                        DesignName = p.String(),
                    },
                body:
                    @"INSERT [dbo].[OrderDetails]([OrderNo], [TagNo], [SItemId], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [DesignId], [ItemType], [Status], [OtherCharges], [Discount], [ItemRate], [DesignName])
                      VALUES (@OrderNo, @TagNo, @SItemId, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @DesignId, @ItemType, @Status, @OtherCharges, @Discount, @ItemRate, @DesignName)
                      
                      DECLARE @OrderDetailId bigint
                      SELECT @OrderDetailId = [OrderDetailId]
                      FROM [dbo].[OrderDetails]
                      WHERE @@ROWCOUNT > 0 AND [OrderDetailId] = scope_identity()
                      
                      SELECT t0.[OrderDetailId]
                      FROM [dbo].[OrderDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderDetailId] = @OrderDetailId"
            );
            
            // Sets every non-key column of OrderDetails from the parameters, the new ItemRate,
            // OtherCharges and DesignName included, for the row whose OrderDetailId matches.
            // Because every column is written, a caller that wants to keep a value has to pass its
            // current value.
            AlterStoredProcedure(
                "dbo.OrderDetail_Update",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrderNo = p.Int(),
                        TagNo = p.String(),
                        SItemId = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        ItemSize = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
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
                        DesignId = p.Int(),
                        ItemType = p.String(),
                        Status = p.String(),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                        DesignName = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetails]
                      SET [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [DesignId] = @DesignId, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [ItemRate] = @ItemRate, [DesignName] = @DesignName
                      WHERE ([OrderDetailId] = @OrderDetailId)"
            );
            
        }
        
        /// <summary>
        /// Undoes the schema changes roughly in reverse order: procedures first, then the Design
        /// columns, then the foreign key and index, then the added columns, and the table last.
        /// </summary>
        public override void Down()
        {
            // Only the three procedures created in Up are dropped here. The six procedures that Up
            // rewrote have no matching step in this method.
            DropStoredProcedure("dbo.OrderImages_Delete");
            DropStoredProcedure("dbo.OrderImages_Update");
            DropStoredProcedure("dbo.OrderImages_Insert");
            // Design comes back as a nullable string on each of the three tables, so existing rows
            // hold null in it after this step.
            AddColumn("dbo.OrderDetails", "Design", c => c.String());
            AddColumn("dbo.OrderDetailEditLogs", "Design", c => c.String());
            AddColumn("dbo.OrderDetailDeleteLogs", "Design", c => c.String());
            // The foreign key and the index that CreateTable declared are removed explicitly
            // before the table drop, mirroring how they were added.
            DropForeignKey("dbo.OrderImages", "OrderDetail_OrderDetailId", "dbo.OrderDetails");
            DropIndex("dbo.OrderImages", new[] { "OrderDetail_OrderDetailId" });
            // The three OrderDetails columns are dropped in the reverse of the order Up added
            // them.
            DropColumn("dbo.OrderDetails", "DesignName");
            DropColumn("dbo.OrderDetails", "ItemRate");
            DropColumn("dbo.OrderDetails", "OtherCharges");
            // The edit-log columns are dropped in the reverse of the order Up added them.
            DropColumn("dbo.OrderDetailEditLogs", "OtherCharges");
            DropColumn("dbo.OrderDetailEditLogs", "DesignName");
            // The delete-log columns are dropped in the reverse of the order Up added them.
            DropColumn("dbo.OrderDetailDeleteLogs", "OtherCharges");
            DropColumn("dbo.OrderDetailDeleteLogs", "DesignName");
            // The table drop comes after the foreign key and index on it have been removed.
            DropTable("dbo.OrderImages");
            // Because the calls above only record operations that the runner executes after Down
            // returns, throwing here means none of them are applied. A downgrade that reaches this
            // migration stops with this message.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
