using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace WebAPI.Migrations
{
    public sealed partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropPrimaryKey("dbo.Orders");
            AddColumn("dbo.OrderDetailDeleteLogs", "OrdersNo", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetailEditLogs", "OrdersNo", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetails", "OrdersNo", c => c.Int(nullable: false));
            RenameColumn("dbo.Orders", "OrderNo", "OrdersNo");
            AddColumn("dbo.Sales", "SaleNo", c => c.Int(nullable: false));
            AddColumn("dbo.WorkerDealings", "DealingId", c => c.Int(nullable: false));
            AlterColumn("dbo.Purchases", "PurchaseNo", c => c.Int(nullable: false));
            
            AddPrimaryKey("dbo.Orders", "OrdersNo");
            Sql("UPDATE [dbo].[OrderDetailDeleteLogs] SET [OrdersNo] = [OrderNo]");
            Sql("UPDATE [dbo].[OrderDetailEditLogs] SET [OrdersNo] = [OrderNo]");
            Sql("UPDATE [dbo].[OrderDetails] SET [OrdersNo] = [OrderNo]");
            DropColumn("dbo.OrderDetailDeleteLogs", "OrderNo");
            DropColumn("dbo.OrderDetailEditLogs", "OrderNo");
            DropColumn("dbo.OrderDetails", "OrderNo");

            AlterStoredProcedure(
                "dbo.OrderDetailDeleteLog_Insert",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrdersNo = p.Int(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[OrderDetailDeleteLogs]([OrderDetailId], [OrdersNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount], [BranchId], [UserId])
                      VALUES (@OrderDetailId, @OrdersNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount, @BranchId, @UserId)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[OrderDetailDeleteLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OrderDetailDeleteLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );

            AlterStoredProcedure(
                "dbo.OrderDetailDeleteLog_Update",
                p => new
                    {
                        Id = p.Long(),
                        OrderDetailId = p.Long(),
                        OrdersNo = p.Int(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailDeleteLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrdersNo] = @OrdersNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );

            AlterStoredProcedure(
                "dbo.OrderDetailEditLog_Insert",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrdersNo = p.Int(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[OrderDetailEditLogs]([OrderDetailId], [OrdersNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount], [BranchId], [UserId])
                      VALUES (@OrderDetailId, @OrdersNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount, @BranchId, @UserId)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[OrderDetailEditLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OrderDetailEditLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );

            AlterStoredProcedure(
                "dbo.OrderDetailEditLog_Update",
                p => new
                    {
                        Id = p.Long(),
                        OrderDetailId = p.Long(),
                        OrdersNo = p.Int(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailEditLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrdersNo] = @OrdersNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );

            AlterStoredProcedure(
                "dbo.OrderDetail_Insert",
                p => new
                    {
                        OrdersNo = p.Int(),
                        LineItemId = p.String(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"INSERT [dbo].[OrderDetails]([OrdersNo], [LineItemId], [TagNo], [SItemId], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount], [BranchId], [UserId], [ItemRate])
                      VALUES (@OrdersNo, @LineItemId, @TagNo, @SItemId, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount, @BranchId, @UserId, @ItemRate)
                      
                      DECLARE @OrderDetailId bigint
                      SELECT @OrderDetailId = [OrderDetailId]
                      FROM [dbo].[OrderDetails]
                      WHERE @@ROWCOUNT > 0 AND [OrderDetailId] = scope_identity()
                      
                      SELECT t0.[OrderDetailId]
                      FROM [dbo].[OrderDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderDetailId] = @OrderDetailId"
            );

            AlterStoredProcedure(
                "dbo.OrderDetail_Update",
                p => new
                    {
                        OrderDetailId = p.Long(),
                        OrdersNo = p.Int(),
                        LineItemId = p.String(),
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
                        DesignId = p.Int(),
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
                        BranchId = p.Int(),
                        UserId = p.String(),
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetails]
                      SET [OrdersNo] = @OrdersNo, [LineItemId] = @LineItemId, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [BranchId] = @BranchId, [UserId] = @UserId, [ItemRate] = @ItemRate
                      WHERE ([OrderDetailId] = @OrderDetailId)"
            );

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
                      
                      DECLARE @OrdersNo int
                      SELECT @OrdersNo = [OrdersNo]
                      FROM [dbo].[Orders]
                      WHERE @@ROWCOUNT > 0 AND [OrdersNo] = scope_identity()
                      
                      SELECT t0.[OrdersNo]
                      FROM [dbo].[Orders] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrdersNo] = @OrdersNo"
            );

            AlterStoredProcedure(
                "dbo.Order_Update",
                p => new
                    {
                        OrdersNo = p.Int(),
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
                      WHERE ([OrdersNo] = @OrdersNo)"
            );

            AlterStoredProcedure(
                "dbo.Order_Delete",
                p => new
                    {
                        OrdersNo = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[Orders]
                      WHERE ([OrdersNo] = @OrdersNo)"
            );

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
                    @"INSERT [dbo].[Purchases]([PurchaseNo], [BillNo], [PurchaseDate], [AccountNo], [AccountName], [RateCode], [GoldRate], [RefrenceNo], [Description], [TotalQty], [TotalWeight], [TotalPureWeight], [TotalPurchasePureWeight], [TotalSilverWeight], [TotalPurchaseSilverWeight], [PaymentUnit], [GoldPrice], [TotalMaking], [TotalPrice], [PreviousGold], [PreviousCash], [BillinGold], [PurchaseBillinGold], [RemainingCashBalance], [RemainingGoldBalance], [BillinCash], [PurchaseBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [Status], [Karat], [CurrencyCode], [TotalStonePrice], [TypeCode], [CreatedOn], [AccountMasterId], [BranchId], [UserId])
                      VALUES (@PurchaseNo, @BillNo, @PurchaseDate, @AccountNo, @AccountName, @RateCode, @GoldRate, @RefrenceNo, @Description, @TotalQty, @TotalWeight, @TotalPureWeight, @TotalPurchasePureWeight, @TotalSilverWeight, @TotalPurchaseSilverWeight, @PaymentUnit, @GoldPrice, @TotalMaking, @TotalPrice, @PreviousGold, @PreviousCash, @BillinGold, @PurchaseBillinGold, @RemainingCashBalance, @RemainingGoldBalance, @BillinCash, @PurchaseBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @Status, @Karat, @CurrencyCode, @TotalStonePrice, @TypeCode, @CreatedOn, @AccountMasterId, @BranchId, @UserId)
                      
                      DECLARE @PurchaseId int
                      SELECT @PurchaseId = [PurchaseId]
                      FROM [dbo].[Purchases]
                      WHERE @@ROWCOUNT > 0 AND [PurchaseId] = scope_identity()
                      
                      SELECT t0.[PurchaseId]
                      FROM [dbo].[Purchases] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurchaseId] = @PurchaseId"
            );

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
                      SET [PurchaseNo] = @PurchaseNo, [BillNo] = @BillNo, [PurchaseDate] = @PurchaseDate, [AccountNo] = @AccountNo, [AccountName] = @AccountName, [RateCode] = @RateCode, [GoldRate] = @GoldRate, [RefrenceNo] = @RefrenceNo, [Description] = @Description, [TotalQty] = @TotalQty, [TotalWeight] = @TotalWeight, [TotalPureWeight] = @TotalPureWeight, [TotalPurchasePureWeight] = @TotalPurchasePureWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalPurchaseSilverWeight] = @TotalPurchaseSilverWeight, [PaymentUnit] = @PaymentUnit, [GoldPrice] = @GoldPrice, [TotalMaking] = @TotalMaking, [TotalPrice] = @TotalPrice, [PreviousGold] = @PreviousGold, [PreviousCash] = @PreviousCash, [BillinGold] = @BillinGold, [PurchaseBillinGold] = @PurchaseBillinGold, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [BillinCash] = @BillinCash, [PurchaseBillinCash] = @PurchaseBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [Status] = @Status, [Karat] = @Karat, [CurrencyCode] = @CurrencyCode, [TotalStonePrice] = @TotalStonePrice, [TypeCode] = @TypeCode, [CreatedOn] = @CreatedOn, [AccountMasterId] = @AccountMasterId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([PurchaseId] = @PurchaseId)"
            );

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
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        AccountMasterId = p.Int(),
                        OrderNo = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Sales]([SaleNo], [SalesDate], [BillNo], [NetPrice], [BillinGold], [SaleBillinGold], [BillinCash], [SaleBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [RemainingCashBalance], [RemainingGoldBalance], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [Status], [CreatedOn], [AccountNo], [SaleMenChildCode], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSaleTotalWeight], [TotalSilverWeight], [TotalSaleSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [TotalStonePrice], [PreviousGold], [AccountMasterId], [OrderNo], [BranchId], [UserId])
                      VALUES (@SaleNo, @SalesDate, @BillNo, @NetPrice, @BillinGold, @SaleBillinGold, @BillinCash, @SaleBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @RemainingCashBalance, @RemainingGoldBalance, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @Status, @CreatedOn, @AccountNo, @SaleMenChildCode, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSaleTotalWeight, @TotalSilverWeight, @TotalSaleSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @TotalStonePrice, @PreviousGold, @AccountMasterId, @OrderNo, @BranchId, @UserId)
                      
                      DECLARE @SalesNo int
                      SELECT @SalesNo = [SalesNo]
                      FROM [dbo].[Sales]
                      WHERE @@ROWCOUNT > 0 AND [SalesNo] = scope_identity()
                      
                      SELECT t0.[SalesNo]
                      FROM [dbo].[Sales] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[SalesNo] = @SalesNo"
            );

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
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        AccountMasterId = p.Int(),
                        OrderNo = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Sales]
                      SET [SaleNo] = @SaleNo, [SalesDate] = @SalesDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [BillinGold] = @BillinGold, [SaleBillinGold] = @SaleBillinGold, [BillinCash] = @BillinCash, [SaleBillinCash] = @SaleBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [Status] = @Status, [CreatedOn] = @CreatedOn, [AccountNo] = @AccountNo, [SaleMenChildCode] = @SaleMenChildCode, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSaleTotalWeight] = @TotalSaleTotalWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalSaleSilverWeight] = @TotalSaleSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [TotalStonePrice] = @TotalStonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId, [OrderNo] = @OrderNo, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([SalesNo] = @SalesNo)"
            );

            AlterStoredProcedure(
                "dbo.WorkerDealing_Insert",
                p => new
                    {
                        DealingId = p.Int(),
                        Name = p.String(),
                        ChildCode = p.String(),
                        BillBookNo = p.String(),
                        Date = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        MakingTola = p.Decimal(precision: 18, scale: 3),
                        Cheejad = p.Decimal(precision: 18, scale: 3),
                        isMaking = p.Boolean(),
                        isCheejad = p.Boolean(),
                        TotalPure = p.Decimal(precision: 18, scale: 3),
                        TotalCash = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        Status = p.String(),
                        GivenTotalWeight = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalWeight = p.Decimal(precision: 18, scale: 3),
                        GivenTotalPure = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalPure = p.Decimal(precision: 18, scale: 3),
                        GivenTotalCash = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalCash = p.Decimal(precision: 18, scale: 3),
                        GivenTotalMaking = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalMaking = p.Decimal(precision: 18, scale: 3),
                        GivenTotalCheejad = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalCheejad = p.Decimal(precision: 18, scale: 3),
                        GivenTotalConvertedCash = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalConvertedCash = p.Decimal(precision: 18, scale: 3),
                        GivenTotalConvertedPure = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalConvertedPure = p.Decimal(precision: 18, scale: 3),
                        GivenTotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[WorkerDealings]([DealingId], [Name], [ChildCode], [BillBookNo], [Date], [CreatedOn], [MakingTola], [Cheejad], [isMaking], [isCheejad], [TotalPure], [TotalCash], [TotalMaking], [TotalStonePrice], [PreviousCash], [PreviousGold], [CashBalance], [GoldBalance], [Status], [GivenTotalWeight], [ReceiveTotalWeight], [GivenTotalPure], [ReceiveTotalPure], [GivenTotalCash], [ReceiveTotalCash], [GivenTotalMaking], [ReceiveTotalMaking], [GivenTotalCheejad], [ReceiveTotalCheejad], [GivenTotalConvertedCash], [ReceiveTotalConvertedCash], [GivenTotalConvertedPure], [ReceiveTotalConvertedPure], [GivenTotalStonePrice], [ReceiveTotalStonePrice], [Description], [BranchId], [UserId])
                      VALUES (@DealingId, @Name, @ChildCode, @BillBookNo, @Date, @CreatedOn, @MakingTola, @Cheejad, @isMaking, @isCheejad, @TotalPure, @TotalCash, @TotalMaking, @TotalStonePrice, @PreviousCash, @PreviousGold, @CashBalance, @GoldBalance, @Status, @GivenTotalWeight, @ReceiveTotalWeight, @GivenTotalPure, @ReceiveTotalPure, @GivenTotalCash, @ReceiveTotalCash, @GivenTotalMaking, @ReceiveTotalMaking, @GivenTotalCheejad, @ReceiveTotalCheejad, @GivenTotalConvertedCash, @ReceiveTotalConvertedCash, @GivenTotalConvertedPure, @ReceiveTotalConvertedPure, @GivenTotalStonePrice, @ReceiveTotalStonePrice, @Description, @BranchId, @UserId)
                      
                      DECLARE @WorkerDealingId int
                      SELECT @WorkerDealingId = [WorkerDealingId]
                      FROM [dbo].[WorkerDealings]
                      WHERE @@ROWCOUNT > 0 AND [WorkerDealingId] = scope_identity()
                      
                      SELECT t0.[WorkerDealingId]
                      FROM [dbo].[WorkerDealings] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[WorkerDealingId] = @WorkerDealingId"
            );

            AlterStoredProcedure(
                "dbo.WorkerDealing_Update",
                p => new
                    {
                        WorkerDealingId = p.Int(),
                        DealingId = p.Int(),
                        Name = p.String(),
                        ChildCode = p.String(),
                        BillBookNo = p.String(),
                        Date = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        MakingTola = p.Decimal(precision: 18, scale: 3),
                        Cheejad = p.Decimal(precision: 18, scale: 3),
                        isMaking = p.Boolean(),
                        isCheejad = p.Boolean(),
                        TotalPure = p.Decimal(precision: 18, scale: 3),
                        TotalCash = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        TotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        PreviousCash = p.Decimal(precision: 18, scale: 3),
                        PreviousGold = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                        GoldBalance = p.Decimal(precision: 18, scale: 3),
                        Status = p.String(),
                        GivenTotalWeight = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalWeight = p.Decimal(precision: 18, scale: 3),
                        GivenTotalPure = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalPure = p.Decimal(precision: 18, scale: 3),
                        GivenTotalCash = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalCash = p.Decimal(precision: 18, scale: 3),
                        GivenTotalMaking = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalMaking = p.Decimal(precision: 18, scale: 3),
                        GivenTotalCheejad = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalCheejad = p.Decimal(precision: 18, scale: 3),
                        GivenTotalConvertedCash = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalConvertedCash = p.Decimal(precision: 18, scale: 3),
                        GivenTotalConvertedPure = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalConvertedPure = p.Decimal(precision: 18, scale: 3),
                        GivenTotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        ReceiveTotalStonePrice = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[WorkerDealings]
                      SET [DealingId] = @DealingId, [Name] = @Name, [ChildCode] = @ChildCode, [BillBookNo] = @BillBookNo, [Date] = @Date, [CreatedOn] = @CreatedOn, [MakingTola] = @MakingTola, [Cheejad] = @Cheejad, [isMaking] = @isMaking, [isCheejad] = @isCheejad, [TotalPure] = @TotalPure, [TotalCash] = @TotalCash, [TotalMaking] = @TotalMaking, [TotalStonePrice] = @TotalStonePrice, [PreviousCash] = @PreviousCash, [PreviousGold] = @PreviousGold, [CashBalance] = @CashBalance, [GoldBalance] = @GoldBalance, [Status] = @Status, [GivenTotalWeight] = @GivenTotalWeight, [ReceiveTotalWeight] = @ReceiveTotalWeight, [GivenTotalPure] = @GivenTotalPure, [ReceiveTotalPure] = @ReceiveTotalPure, [GivenTotalCash] = @GivenTotalCash, [ReceiveTotalCash] = @ReceiveTotalCash, [GivenTotalMaking] = @GivenTotalMaking, [ReceiveTotalMaking] = @ReceiveTotalMaking, [GivenTotalCheejad] = @GivenTotalCheejad, [ReceiveTotalCheejad] = @ReceiveTotalCheejad, [GivenTotalConvertedCash] = @GivenTotalConvertedCash, [ReceiveTotalConvertedCash] = @ReceiveTotalConvertedCash, [GivenTotalConvertedPure] = @GivenTotalConvertedPure, [ReceiveTotalConvertedPure] = @ReceiveTotalConvertedPure, [GivenTotalStonePrice] = @GivenTotalStonePrice, [ReceiveTotalStonePrice] = @ReceiveTotalStonePrice, [Description] = @Description, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([WorkerDealingId] = @WorkerDealingId)"
            );
        }
    }
}
