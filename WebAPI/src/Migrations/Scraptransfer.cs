/*
 * Extends the StockTransfers table with an item reference and a scrap weight, and rewrites its
 * insert and update stored procedures so both write the new columns. Up adds the columns first
 * because the procedure bodies name them. Down removes the columns and then throws.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Scraptransfer : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.StockTransfers", "ItemId", c => c.Int(nullable: false));
            // Precision 18 with scale 3 keeps three decimal places. A weight such as 12.345 is
            // stored exactly, with up to fifteen digits before the point.
            AddColumn("dbo.StockTransfers", "ScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // The insert procedure takes every column except Id, reads the new identity with
            // scope_identity and returns it as a one-column result set. Each @@ROWCOUNT > 0 guard
            // makes its lookup yield nothing if the statement before it touched no row.
            AlterStoredProcedure(
                "dbo.StockTransfers_Insert",
                p => new
                    {
                        ItemId = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [Date], [TagNo], [ScracpWeight], [From], [To], [UserId])
                      VALUES (@ItemId, @Date, @TagNo, @ScracpWeight, @From, @To, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // The update procedure overwrites every column of the row matching @Id, so callers
            // must pass the whole row. An Id that matches nothing changes no row.
            AlterStoredProcedure(
                "dbo.StockTransfers_Update",
                p => new
                    {
                        Id = p.Int(),
                        ItemId = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [Date] = @Date, [TagNo] = @TagNo, [ScracpWeight] = @ScracpWeight, [From] = @From, [To] = @To, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            // The throw below ends any downgrade across this migration with NotSupportedException,
            // because the procedure changes have no scripted reversal.
            DropColumn("dbo.StockTransfers", "ScracpWeight");
            DropColumn("dbo.StockTransfers", "ItemId");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
