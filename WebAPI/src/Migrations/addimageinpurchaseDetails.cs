namespace WebAPI.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class addimageinpurchaseDetails : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(addimageinpurchaseDetails));
        
        string IMigrationMetadata.Id {
            get { return "202302191321086_add-image-in-purchaseDetails"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.PurchaseDetails", "Image", c => c.String());
            AddColumn("dbo.PurchaseDetailDeleteLogs", "Image", c => c.String());
            AddColumn("dbo.PurchaseDetailEditLogs", "Image", c => c.String());
            AddColumn("dbo.PurchaseDetailReturns", "Image", c => c.String());
            AlterStoredProcedure(
                "dbo.PurchaseDetail_Insert",
                p => new
                    {
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemType = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        ChildCode = p.String(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"INSERT [dbo].[PurchaseDetails]([PurchaseId], [UniqueId], [PurchaseLineCode], [ItemType], [ItemId], [ItemName], [Image], [NetWeight], [GrossWeight], [WastegePercent], [TotalWeight], [Purity], [PureWeight], [MakingRate], [MakingType], [StoneWeight], [StonePrice], [ItemRate], [ItemPrice], [TotalMaking], [Quantity], [Description], [Status], [ChildCode], [Karat], [TotalPrice], [BranchId], [UserId], [CreatedOn])
                      VALUES (@PurchaseId, @UniqueId, @PurchaseLineCode, @ItemType, @ItemId, @ItemName, @Image, @NetWeight, @GrossWeight, @WastegePercent, @TotalWeight, @Purity, @PureWeight, @MakingRate, @MakingType, @StoneWeight, @StonePrice, @ItemRate, @ItemPrice, @TotalMaking, @Quantity, @Description, @Status, @ChildCode, @Karat, @TotalPrice, @BranchId, @UserId, @CreatedOn)
                      
                      DECLARE @PurcahseDetailId int
                      SELECT @PurcahseDetailId = [PurcahseDetailId]
                      FROM [dbo].[PurchaseDetails]
                      WHERE @@ROWCOUNT > 0 AND [PurcahseDetailId] = scope_identity()
                      
                      SELECT t0.[PurcahseDetailId]
                      FROM [dbo].[PurchaseDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurcahseDetailId] = @PurcahseDetailId"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetail_Update",
                p => new
                    {
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemType = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        ChildCode = p.String(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"UPDATE [dbo].[PurchaseDetails]
                      SET [PurchaseId] = @PurchaseId, [UniqueId] = @UniqueId, [PurchaseLineCode] = @PurchaseLineCode, [ItemType] = @ItemType, [ItemId] = @ItemId, [ItemName] = @ItemName, [Image] = @Image, [NetWeight] = @NetWeight, [GrossWeight] = @GrossWeight, [WastegePercent] = @WastegePercent, [TotalWeight] = @TotalWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [TotalMaking] = @TotalMaking, [Quantity] = @Quantity, [Description] = @Description, [Status] = @Status, [ChildCode] = @ChildCode, [Karat] = @Karat, [TotalPrice] = @TotalPrice, [BranchId] = @BranchId, [UserId] = @UserId, [CreatedOn] = @CreatedOn
                      WHERE ([PurcahseDetailId] = @PurcahseDetailId)"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailDeleteLog_Insert",
                p => new
                    {
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        ItemType = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        Karat = p.String(maxLength: 20),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[PurchaseDetailDeleteLogs]([PurcahseDetailId], [PurchaseId], [UniqueId], [PurchaseLineCode], [ItemId], [ItemName], [Image], [ItemType], [NetWeight], [GrossWeight], [WastegePercent], [TotalWeight], [Purity], [PureWeight], [MakingRate], [MakingType], [StoneWeight], [StonePrice], [ItemPrice], [TotalMaking], [Quantity], [Description], [Status], [Karat], [ItemRate], [TotalPrice], [CreatedOn], [ChildCode], [BranchId], [UserId])
                      VALUES (@PurcahseDetailId, @PurchaseId, @UniqueId, @PurchaseLineCode, @ItemId, @ItemName, @Image, @ItemType, @NetWeight, @GrossWeight, @WastegePercent, @TotalWeight, @Purity, @PureWeight, @MakingRate, @MakingType, @StoneWeight, @StonePrice, @ItemPrice, @TotalMaking, @Quantity, @Description, @Status, @Karat, @ItemRate, @TotalPrice, @CreatedOn, @ChildCode, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[PurchaseDetailDeleteLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[PurchaseDetailDeleteLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailDeleteLog_Update",
                p => new
                    {
                        Id = p.Int(),
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        ItemType = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        Karat = p.String(maxLength: 20),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[PurchaseDetailDeleteLogs]
                      SET [PurcahseDetailId] = @PurcahseDetailId, [PurchaseId] = @PurchaseId, [UniqueId] = @UniqueId, [PurchaseLineCode] = @PurchaseLineCode, [ItemId] = @ItemId, [ItemName] = @ItemName, [Image] = @Image, [ItemType] = @ItemType, [NetWeight] = @NetWeight, [GrossWeight] = @GrossWeight, [WastegePercent] = @WastegePercent, [TotalWeight] = @TotalWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [ItemPrice] = @ItemPrice, [TotalMaking] = @TotalMaking, [Quantity] = @Quantity, [Description] = @Description, [Status] = @Status, [Karat] = @Karat, [ItemRate] = @ItemRate, [TotalPrice] = @TotalPrice, [CreatedOn] = @CreatedOn, [ChildCode] = @ChildCode, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailEditLog_Insert",
                p => new
                    {
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        ItemType = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        Karat = p.String(maxLength: 20),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[PurchaseDetailEditLogs]([PurcahseDetailId], [PurchaseId], [UniqueId], [PurchaseLineCode], [ItemId], [ItemName], [Image], [ItemType], [NetWeight], [GrossWeight], [WastegePercent], [TotalWeight], [Purity], [PureWeight], [MakingRate], [MakingType], [StoneWeight], [StonePrice], [ItemPrice], [TotalMaking], [Quantity], [Description], [Status], [Karat], [ItemRate], [TotalPrice], [CreatedOn], [ChildCode], [BranchId], [UserId])
                      VALUES (@PurcahseDetailId, @PurchaseId, @UniqueId, @PurchaseLineCode, @ItemId, @ItemName, @Image, @ItemType, @NetWeight, @GrossWeight, @WastegePercent, @TotalWeight, @Purity, @PureWeight, @MakingRate, @MakingType, @StoneWeight, @StonePrice, @ItemPrice, @TotalMaking, @Quantity, @Description, @Status, @Karat, @ItemRate, @TotalPrice, @CreatedOn, @ChildCode, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[PurchaseDetailEditLogs]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[PurchaseDetailEditLogs] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailEditLog_Update",
                p => new
                    {
                        Id = p.Int(),
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        ItemType = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        Karat = p.String(maxLength: 20),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        CreatedOn = p.DateTime(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[PurchaseDetailEditLogs]
                      SET [PurcahseDetailId] = @PurcahseDetailId, [PurchaseId] = @PurchaseId, [UniqueId] = @UniqueId, [PurchaseLineCode] = @PurchaseLineCode, [ItemId] = @ItemId, [ItemName] = @ItemName, [Image] = @Image, [ItemType] = @ItemType, [NetWeight] = @NetWeight, [GrossWeight] = @GrossWeight, [WastegePercent] = @WastegePercent, [TotalWeight] = @TotalWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [ItemPrice] = @ItemPrice, [TotalMaking] = @TotalMaking, [Quantity] = @Quantity, [Description] = @Description, [Status] = @Status, [Karat] = @Karat, [ItemRate] = @ItemRate, [TotalPrice] = @TotalPrice, [CreatedOn] = @CreatedOn, [ChildCode] = @ChildCode, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailReturn_Insert",
                p => new
                    {
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemType = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        ChildCode = p.String(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"INSERT [dbo].[PurchaseDetailReturns]([PurchaseId], [UniqueId], [PurchaseLineCode], [ItemType], [ItemId], [ItemName], [Image], [NetWeight], [GrossWeight], [WastegePercent], [TotalWeight], [Purity], [PureWeight], [MakingRate], [MakingType], [StoneWeight], [StonePrice], [ItemRate], [ItemPrice], [TotalMaking], [Quantity], [Description], [Status], [ChildCode], [Karat], [TotalPrice], [BranchId], [UserId], [CreatedOn])
                      VALUES (@PurchaseId, @UniqueId, @PurchaseLineCode, @ItemType, @ItemId, @ItemName, @Image, @NetWeight, @GrossWeight, @WastegePercent, @TotalWeight, @Purity, @PureWeight, @MakingRate, @MakingType, @StoneWeight, @StonePrice, @ItemRate, @ItemPrice, @TotalMaking, @Quantity, @Description, @Status, @ChildCode, @Karat, @TotalPrice, @BranchId, @UserId, @CreatedOn)
                      
                      DECLARE @PurcahseDetailId int
                      SELECT @PurcahseDetailId = [PurcahseDetailId]
                      FROM [dbo].[PurchaseDetailReturns]
                      WHERE @@ROWCOUNT > 0 AND [PurcahseDetailId] = scope_identity()
                      
                      SELECT t0.[PurcahseDetailId]
                      FROM [dbo].[PurchaseDetailReturns] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[PurcahseDetailId] = @PurcahseDetailId"
            );
            
            AlterStoredProcedure(
                "dbo.PurchaseDetailReturn_Update",
                p => new
                    {
                        PurcahseDetailId = p.Int(),
                        PurchaseId = p.Int(),
                        UniqueId = p.Int(),
                        PurchaseLineCode = p.String(),
                        ItemType = p.String(),
                        ItemId = p.Int(),
                        ItemName = p.String(),
                        Image = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        GrossWeight = p.Decimal(precision: 18, scale: 3),
                        WastegePercent = p.Decimal(precision: 18, scale: 3),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        Purity = p.Decimal(precision: 18, scale: 3),
                        PureWeight = p.Decimal(precision: 18, scale: 3),
                        MakingRate = p.Decimal(precision: 18, scale: 3),
                        MakingType = p.String(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        TotalMaking = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        Status = p.String(),
                        ChildCode = p.String(),
                        Karat = p.String(maxLength: 20),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        BranchId = p.Int(),
                        UserId = p.String(),
                        CreatedOn = p.DateTime(),
                    },
                body:
                    @"UPDATE [dbo].[PurchaseDetailReturns]
                      SET [PurchaseId] = @PurchaseId, [UniqueId] = @UniqueId, [PurchaseLineCode] = @PurchaseLineCode, [ItemType] = @ItemType, [ItemId] = @ItemId, [ItemName] = @ItemName, [Image] = @Image, [NetWeight] = @NetWeight, [GrossWeight] = @GrossWeight, [WastegePercent] = @WastegePercent, [TotalWeight] = @TotalWeight, [Purity] = @Purity, [PureWeight] = @PureWeight, [MakingRate] = @MakingRate, [MakingType] = @MakingType, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [TotalMaking] = @TotalMaking, [Quantity] = @Quantity, [Description] = @Description, [Status] = @Status, [ChildCode] = @ChildCode, [Karat] = @Karat, [TotalPrice] = @TotalPrice, [BranchId] = @BranchId, [UserId] = @UserId, [CreatedOn] = @CreatedOn
                      WHERE ([PurcahseDetailId] = @PurcahseDetailId)"
            );
            
        }
        
        public override void Down() {
            DropColumn("dbo.PurchaseDetails", "Image");
            DropColumn("dbo.PurchaseDetailReturns", "Image");
            DropColumn("dbo.PurchaseDetailEditLogs", "Image");
            DropColumn("dbo.PurchaseDetailDeleteLogs", "Image");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
