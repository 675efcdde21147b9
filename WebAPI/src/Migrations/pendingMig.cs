namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class pendingMig : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(pendingMig));
        
        string IMigrationMetadata.Id
        {
            get { return "202410120829030_pendingMig"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateStoredProcedure(
                "dbo.StockTransfers_Insert",
                p => new
                    {
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        KaratTo = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        Points = p.Decimal(precision: 18, scale: 3),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        NetScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [ItemIdTo], [Karat], [KaratTo], [Date], [TagNo], [Points], [ScracpWeight], [NetScracpWeight], [From], [To], [Description], [ExtraDes], [ExrtaInt], [UserId])
                      VALUES (@ItemId, @ItemIdTo, @Karat, @KaratTo, @Date, @TagNo, @Points, @ScracpWeight, @NetScracpWeight, @From, @To, @Description, @ExtraDes, @ExrtaInt, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            CreateStoredProcedure(
                "dbo.StockTransfers_Update",
                p => new
                    {
                        Id = p.Int(),
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        KaratTo = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        Points = p.Decimal(precision: 18, scale: 3),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        NetScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [ItemIdTo] = @ItemIdTo, [Karat] = @Karat, [KaratTo] = @KaratTo, [Date] = @Date, [TagNo] = @TagNo, [Points] = @Points, [ScracpWeight] = @ScracpWeight, [NetScracpWeight] = @NetScracpWeight, [From] = @From, [To] = @To, [Description] = @Description, [ExtraDes] = @ExtraDes, [ExrtaInt] = @ExrtaInt, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            CreateStoredProcedure(
                "dbo.StockTransfers_Delete",
                p => new
                    {
                        Id = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[StockTransfers]
                      WHERE ([Id] = @Id)"
            );
            DropStoredProcedure("dbo.StockTransfer_Insert");
            DropStoredProcedure("dbo.StockTransfer_Update");
            DropStoredProcedure("dbo.StockTransfer_Delete");
        }
        
        public override void Down()
        {
            DropStoredProcedure("dbo.StockTransfers_Delete");
            DropStoredProcedure("dbo.StockTransfers_Update");
            DropStoredProcedure("dbo.StockTransfers_Insert");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
