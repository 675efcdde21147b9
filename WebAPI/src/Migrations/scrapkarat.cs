/*
 * Adds a target item reference and a karat value to StockTransfers. It then redefines the insert
 * and update procedures again so they carry these two columns alongside the ones the Scraptransfer
 * migration added. The procedure bodies still name ItemId and ScracpWeight, so this migration must
 * run after Scraptransfer. Up alters the table before the procedures, and Down drops the two
 * columns and then throws.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class scrapkarat : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.StockTransfers", "ItemIdTo", c => c.Int(nullable: false));
            // Karat is stored as a whole number, and this code applies no range check to it.
            AddColumn("dbo.StockTransfers", "Karat", c => c.Int(nullable: false));
            // Each procedure definition replaces the previous one whole, so the parameter list
            // restates every column. A column left out here would no longer be written by the
            // procedure. As before, the insert returns the new Id from scope_identity as a
            // single-row result.
            AlterStoredProcedure(
                "dbo.StockTransfers_Insert",
                p => new
                    {
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [ItemIdTo], [Karat], [Date], [TagNo], [ScracpWeight], [From], [To], [UserId])
                      VALUES (@ItemId, @ItemIdTo, @Karat, @Date, @TagNo, @ScracpWeight, @From, @To, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Update now needs all nine data columns plus Id. The names must match the parameters
            // the caller sends.
            AlterStoredProcedure(
                "dbo.StockTransfers_Update",
                p => new
                    {
                        Id = p.Int(),
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [ItemIdTo] = @ItemIdTo, [Karat] = @Karat, [Date] = @Date, [TagNo] = @TagNo, [ScracpWeight] = @ScracpWeight, [From] = @From, [To] = @To, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            // The exception thrown after these drops ends any downgrade across this migration,
            // because the altered procedures have no scripted reversal.
            DropColumn("dbo.StockTransfers", "Karat");
            DropColumn("dbo.StockTransfers", "ItemIdTo");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
