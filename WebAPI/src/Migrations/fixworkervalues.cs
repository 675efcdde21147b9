namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class fixworkervalues : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(fixworkervalues));
        
        string IMigrationMetadata.Id
        {
            get { return "202411290955223_fixworkervalues"; }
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
            CreateTable(
                "dbo.FixWorkerValues",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ChildCode = c.String(),
                        CodeNum = c.Int(nullable: false),
                        WastePercent = c.Decimal(nullable: false, precision: 18, scale: 3),
                        WastePerGram = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MakingPercent = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MakingPerGram = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Kaat = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StonePrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DiamondPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateStoredProcedure(
                "dbo.FixWorkerValues_Insert",
                p => new
                    {
                        ChildCode = p.String(),
                        CodeNum = p.Int(),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        WastePerGram = p.Decimal(precision: 18, scale: 3),
                        MakingPercent = p.Decimal(precision: 18, scale: 3),
                        MakingPerGram = p.Decimal(precision: 18, scale: 3),
                        Kaat = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[FixWorkerValues]([ChildCode], [CodeNum], [WastePercent], [WastePerGram], [MakingPercent], [MakingPerGram], [Kaat], [StonePrice], [DiamondPrice])
                      VALUES (@ChildCode, @CodeNum, @WastePercent, @WastePerGram, @MakingPercent, @MakingPerGram, @Kaat, @StonePrice, @DiamondPrice)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[FixWorkerValues]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[FixWorkerValues] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            CreateStoredProcedure(
                "dbo.FixWorkerValues_Update",
                p => new
                    {
                        Id = p.Int(),
                        ChildCode = p.String(),
                        CodeNum = p.Int(),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        WastePerGram = p.Decimal(precision: 18, scale: 3),
                        MakingPercent = p.Decimal(precision: 18, scale: 3),
                        MakingPerGram = p.Decimal(precision: 18, scale: 3),
                        Kaat = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[FixWorkerValues]
                      SET [ChildCode] = @ChildCode, [CodeNum] = @CodeNum, [WastePercent] = @WastePercent, [WastePerGram] = @WastePerGram, [MakingPercent] = @MakingPercent, [MakingPerGram] = @MakingPerGram, [Kaat] = @Kaat, [StonePrice] = @StonePrice, [DiamondPrice] = @DiamondPrice
                      WHERE ([Id] = @Id)"
            );
            
            CreateStoredProcedure(
                "dbo.FixWorkerValues_Delete",
                p => new
                    {
                        Id = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[FixWorkerValues]
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            DropStoredProcedure("dbo.FixWorkerValues_Delete");
            DropStoredProcedure("dbo.FixWorkerValues_Update");
            DropStoredProcedure("dbo.FixWorkerValues_Insert");
            DropTable("dbo.FixWorkerValues");
        }
    }
}
