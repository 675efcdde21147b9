namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class updatestonenametable : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.StonesNames", "DollarRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterStoredProcedure(
                "dbo.StonesName_Insert",
                p => new
                    {
                        StoneTypeId = p.Int(),
                        StoneName = p.String(),
                        DollarRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"INSERT [dbo].[StonesNames]([StoneTypeId], [StoneName], [DollarRate])
                      VALUES (@StoneTypeId, @StoneName, @DollarRate)
                      
                      DECLARE @StoneId int
                      SELECT @StoneId = [StoneId]
                      FROM [dbo].[StonesNames]
                      WHERE @@ROWCOUNT > 0 AND [StoneId] = scope_identity()
                      
                      SELECT t0.[StoneId]
                      FROM [dbo].[StonesNames] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[StoneId] = @StoneId"
            );
            
            AlterStoredProcedure(
                "dbo.StonesName_Update",
                p => new
                    {
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        StoneName = p.String(),
                        DollarRate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"UPDATE [dbo].[StonesNames]
                      SET [StoneTypeId] = @StoneTypeId, [StoneName] = @StoneName, [DollarRate] = @DollarRate
                      WHERE ([StoneId] = @StoneId)"
            );
            
        }
        
        public override void Down()
        {
            DropColumn("dbo.StonesNames", "DollarRate");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
