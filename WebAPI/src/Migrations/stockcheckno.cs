/*
 * Adds a required StockCheckNo number to the Scans table and redefines the Scan_Insert and
 * Scan_Update stored procedures to take and write it. Down removes the column and then throws.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class stockcheckno : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Scans", "StockCheckNo", c => c.Long(nullable: false));
            // The insert procedure adds the row, reads back its new identity ScanId through
            // scope_identity(), and returns that ScanId as a one-row result set. Each @@ROWCOUNT >
            // 0 check looks at the statement just before it, so if nothing was inserted, no row
            // comes back.
            AlterStoredProcedure(
                "dbo.Scan_Insert",
                p => new
                    {
                        StockCheckNo = p.Long(),
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Scans]([StockCheckNo], [ScanDate], [Status], [BranchId], [UserId])
                      VALUES (@StockCheckNo, @ScanDate, @Status, @BranchId, @UserId)
                      
                      DECLARE @ScanId bigint
                      SELECT @ScanId = [ScanId]
                      FROM [dbo].[Scans]
                      WHERE @@ROWCOUNT > 0 AND [ScanId] = scope_identity()
                      
                      SELECT t0.[ScanId]
                      FROM [dbo].[Scans] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[ScanId] = @ScanId"
            );
            
            // Matches the row on ScanId alone, overwrites every column including StockCheckNo, and
            // returns no result set.
            AlterStoredProcedure(
                "dbo.Scan_Update",
                p => new
                    {
                        ScanId = p.Long(),
                        StockCheckNo = p.Long(),
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Scans]
                      SET [StockCheckNo] = @StockCheckNo, [ScanDate] = @ScanDate, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([ScanId] = @ScanId)"
            );
            
        }
        
        public override void Down()
        {
            // The column is dropped before the exception, so a rollback throws once it has removed
            // StockCheckNo.
            DropColumn("dbo.Scans", "StockCheckNo");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
