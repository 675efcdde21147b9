namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class karatwisetransfer : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(karatwisetransfer));
        
        string IMigrationMetadata.Id
        {
            get { return "202404170713347_karatwisetransfer"; }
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
            AddColumn("dbo.StockTransfers", "KaratTo", c => c.Int(nullable: false));
            AlterStoredProcedure(
                "dbo.StockTransfers_Insert",
                p => new
                    {
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        KaratTo = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [ItemIdTo], [Karat], [KaratTo], [Date], [TagNo], [ScracpWeight], [From], [To], [UserId])
                      VALUES (@ItemId, @ItemIdTo, @Karat, @KaratTo, @Date, @TagNo, @ScracpWeight, @From, @To, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            AlterStoredProcedure(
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
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [ItemIdTo] = @ItemIdTo, [Karat] = @Karat, [KaratTo] = @KaratTo, [Date] = @Date, [TagNo] = @TagNo, [ScracpWeight] = @ScracpWeight, [From] = @From, [To] = @To, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            DropColumn("dbo.StockTransfers", "KaratTo");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
