/*
 * Widens three decimal columns of dbo.StockTransfers from two to three fractional digits. It also
 * rewrites the insert and update stored procedures so their parameters carry the same scale. Up
 * alters the columns first and then replaces the procedure bodies, while Down narrows the columns
 * back. The migration's identity and target model come from the designer half of this partial
 * class.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class stockstransferdecimal3 : DbMigration
    {
        public override void Up()
        {
            // Precision 18 with scale 3 leaves 15 digits before the point, so a value such as
            // 1.2345 is stored as 1.235 rather than 1.23 as under the old scale of 2.
            AlterColumn("dbo.StockTransfers", "Points", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.StockTransfers", "ScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.StockTransfers", "NetScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // The procedure parameters must match the new column scale, because a parameter left
            // at scale 2 would round a three-digit value before it reached the column. The body
            // inserts the row and reads back the new key through scope_identity, which only sees
            // identities generated in this scope. That read is guarded by @@ROWCOUNT, and the
            // procedure then selects Id as its result.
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
            
            // Sets every mapped column of the row whose Id matches, so callers must pass all
            // fields and not just the changed ones.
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
            
        }
        
        public override void Down()
        {
            // Narrowing back to scale 2 rounds stored values, so 1.235 becomes 1.24 and the third
            // digit is lost. The columns are reverted in the reverse order of Up.
            AlterColumn("dbo.StockTransfers", "NetScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.StockTransfers", "ScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.StockTransfers", "Points", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
