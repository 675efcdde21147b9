namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addsalesmeninsalestable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.Sales", "SaleMenChildCode", c => c.String());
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
                    },
                body:
                    @"INSERT [dbo].[OrderDetailDeleteLogs]([OrderDetailId], [OrderNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount])
                      VALUES (@OrderDetailId, @OrderNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount)
                      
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
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailDeleteLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount
                      WHERE ([Id] = @Id)"
            );
            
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
                    },
                body:
                    @"INSERT [dbo].[OrderDetailEditLogs]([OrderDetailId], [OrderNo], [TagNo], [SItemId], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount])
                      VALUES (@OrderDetailId, @OrderNo, @TagNo, @SItemId, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount)
                      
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
                    },
                body:
                    @"UPDATE [dbo].[OrderDetailEditLogs]
                      SET [OrderDetailId] = @OrderDetailId, [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount
                      WHERE ([Id] = @Id)"
            );
            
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
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"INSERT [dbo].[OrderDetails]([OrderNo], [TagNo], [SItemId], [ItemId], [ItemName], [NetWeight], [WastePerGm], [WastePercent], [TotalWeight], [GrossWeight], [Purity], [PureWeight], [ItemSize], [Qty], [DesignId], [DesignName], [Karat], [Description], [LakerPerGm], [TotalLaker], [MakingRate], [MakingType], [TotalMaking], [RatePerGm], [ItemPrice], [TotalPrice], [ItemType], [Status], [OtherCharges], [Discount], [ItemRate])
                      VALUES (@OrderNo, @TagNo, @SItemId, @ItemId, @ItemName, @NetWeight, @WastePerGm, @WastePercent, @TotalWeight, @GrossWeight, @Purity, @PureWeight, @ItemSize, @Qty, @DesignId, @DesignName, @Karat, @Description, @LakerPerGm, @TotalLaker, @MakingRate, @MakingType, @TotalMaking, @RatePerGm, @ItemPrice, @TotalPrice, @ItemType, @Status, @OtherCharges, @Discount, @ItemRate)
                      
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
                        ItemRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"UPDATE [dbo].[OrderDetails]
                      SET [OrderNo] = @OrderNo, [TagNo] = @TagNo, [SItemId] = @SItemId, [ItemId] = @ItemId, [ItemName] = @ItemName, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [TotalWeight] = @TotalWeight, [GrossWeight] = @GrossWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [ItemSize] = @ItemSize, [Qty] = @Qty, [DesignId] = @DesignId, [DesignName] = @DesignName, [Karat] = @Karat, [Description] = @Description, [LakerPerGm] = @LakerPerGm, [TotalLaker] = @TotalLaker, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [TotalMaking] = @TotalMaking, [RatePerGm] = @RatePerGm, [ItemPrice] = @ItemPrice, [TotalPrice] = @TotalPrice, [ItemType] = @ItemType, [Status] = @Status, [OtherCharges] = @OtherCharges, [Discount] = @Discount, [ItemRate] = @ItemRate
                      WHERE ([OrderDetailId] = @OrderDetailId)"
            );
            
            AlterStoredProcedure(
                "dbo.Sale_Insert",
                p => new
                    {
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
                        UserId = p.String(),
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
                    },
                body:
                    @"INSERT [dbo].[Sales]([SalesDate], [BillNo], [NetPrice], [BillinGold], [SaleBillinGold], [BillinCash], [SaleBillinCash], [ReturnBillinCash], [GoldPayment], [CashPayment], [CashReceive], [GoldReceive], [RemainingCashBalance], [RemainingGoldBalance], [DiscountPerc], [Discount], [GoldDiscount], [GoldBalance], [CashBalance], [Status], [CreatedOn], [AccountNo], [SaleMenChildCode], [UserId], [TotalQty], [TotalMaking], [PreviousCash], [PaymentUnit], [Description], [TotalPureWeight], [TotalSaleTotalWeight], [TotalSilverWeight], [TotalSaleSilverWeight], [TotalWeight], [GoldPrice], [TotalPrice], [TotalStonePrice], [PreviousGold], [AccountMasterId])
                      VALUES (@SalesDate, @BillNo, @NetPrice, @BillinGold, @SaleBillinGold, @BillinCash, @SaleBillinCash, @ReturnBillinCash, @GoldPayment, @CashPayment, @CashReceive, @GoldReceive, @RemainingCashBalance, @RemainingGoldBalance, @DiscountPerc, @Discount, @GoldDiscount, @GoldBalance, @CashBalance, @Status, @CreatedOn, @AccountNo, @SaleMenChildCode, @UserId, @TotalQty, @TotalMaking, @PreviousCash, @PaymentUnit, @Description, @TotalPureWeight, @TotalSaleTotalWeight, @TotalSilverWeight, @TotalSaleSilverWeight, @TotalWeight, @GoldPrice, @TotalPrice, @TotalStonePrice, @PreviousGold, @AccountMasterId)
                      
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
                        UserId = p.String(),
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
                    },
                body:
                    @"UPDATE [dbo].[Sales]
                      SET [SalesDate] = @SalesDate, [BillNo] = @BillNo, [NetPrice] = @NetPrice, [BillinGold] = @BillinGold, [SaleBillinGold] = @SaleBillinGold, [BillinCash] = @BillinCash, [SaleBillinCash] = @SaleBillinCash, [ReturnBillinCash] = @ReturnBillinCash, [GoldPayment] = @GoldPayment, [CashPayment] = @CashPayment, [CashReceive] = @CashReceive, [GoldReceive] = @GoldReceive, [RemainingCashBalance] = @RemainingCashBalance, [RemainingGoldBalance] = @RemainingGoldBalance, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [GoldDiscount] = @GoldDiscount, [GoldBalance] = @GoldBalance, [CashBalance] = @CashBalance, [Status] = @Status, [CreatedOn] = @CreatedOn, [AccountNo] = @AccountNo, [SaleMenChildCode] = @SaleMenChildCode, [UserId] = @UserId, [TotalQty] = @TotalQty, [TotalMaking] = @TotalMaking, [PreviousCash] = @PreviousCash, [PaymentUnit] = @PaymentUnit, [Description] = @Description, [TotalPureWeight] = @TotalPureWeight, [TotalSaleTotalWeight] = @TotalSaleTotalWeight, [TotalSilverWeight] = @TotalSilverWeight, [TotalSaleSilverWeight] = @TotalSaleSilverWeight, [TotalWeight] = @TotalWeight, [GoldPrice] = @GoldPrice, [TotalPrice] = @TotalPrice, [TotalStonePrice] = @TotalStonePrice, [PreviousGold] = @PreviousGold, [AccountMasterId] = @AccountMasterId
                      WHERE ([SalesNo] = @SalesNo)"
            );
            
        }
    }
}
