/*
 * Defines an Entity Framework 6 schema migration that adds a scans table and a scan-detail table,
 * plus insert, update and delete stored procedures for each. Migrating forward runs Up and rolling
 * back runs Down, which removes the same objects in reverse order. The partial class's other half
 * supplies the migration Id and target model. ScanDetails carries a ScanId column but no foreign
 * key or index is declared, so the database does not enforce that each detail row belongs to an
 * existing scan.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class createtablescanandscandetail : DbMigration
    {
        /// <summary>
        /// Builds both tables first, then the six procedures, whose bodies name the new tables and
        /// columns.
        /// </summary>
        public override void Up()
        {
            // Id is the identity key. All decimals use precision 18, scale 3, so SQL Server rounds
            // 12.3456 to 12.346 and allows at most 15 digits before the point. Columns declared
            // with c.String() and no options become nullable nvarchar(max) on SQL Server.
            CreateTable(
                "dbo.ScanDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ScanId = c.Long(nullable: false),
                        TagNo = c.String(),
                        ItemId = c.Int(nullable: false),
                        NetWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        WastePerGm = c.Decimal(nullable: false, precision: 18, scale: 3),
                        WastePercent = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Qty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Pieces = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Karat = c.String(),
                        Description = c.String(),
                        ScanDate = c.DateTime(nullable: false),
                        Status = c.String(),
                        BranchId = c.Int(nullable: false),
                        UserId = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The header row for a scan repeats the ScanDate, Status, BranchId and UserId columns
            // that ScanDetails also stores per row. Nothing here keeps the two copies in step.
            CreateTable(
                "dbo.Scans",
                c => new
                    {
                        ScanId = c.Long(nullable: false, identity: true),
                        ScanDate = c.DateTime(nullable: false),
                        Status = c.String(),
                        BranchId = c.Int(nullable: false),
                        UserId = c.String(),
                    })
                .PrimaryKey(t => t.ScanId);
            
            // Takes every ScanDetails column except the identity Id. After the insert it reads
            // scope_identity() into @Id and selects that row's Id, so the caller can read back the
            // generated key. Each @@ROWCOUNT > 0 check tests the statement just before it. If the
            // insert added no row, the final select returns nothing.
            CreateStoredProcedure(
                "dbo.ScanDetail_Insert",
                p => new
                    {
                        ScanId = p.Long(),
                        TagNo = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Karat = p.String(),
                        Description = p.String(),
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[ScanDetails]([ScanId], [TagNo], [ItemId], [NetWeight], [WastePerGm], [WastePercent], [Qty], [Pieces], [Karat], [Description], [ScanDate], [Status], [BranchId], [UserId])
                      VALUES (@ScanId, @TagNo, @ItemId, @NetWeight, @WastePerGm, @WastePercent, @Qty, @Pieces, @Karat, @Description, @ScanDate, @Status, @BranchId, @UserId)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[ScanDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[ScanDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Overwrites every column of the row whose Id matches. It has no version or
            // original-value check, so the last writer wins. An unknown Id updates zero rows
            // without raising an error.
            CreateStoredProcedure(
                "dbo.ScanDetail_Update",
                p => new
                    {
                        Id = p.Long(),
                        ScanId = p.Long(),
                        TagNo = p.String(),
                        ItemId = p.Int(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        WastePerGm = p.Decimal(precision: 18, scale: 3),
                        WastePercent = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Pieces = p.Decimal(precision: 18, scale: 3),
                        Karat = p.String(),
                        Description = p.String(),
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[ScanDetails]
                      SET [ScanId] = @ScanId, [TagNo] = @TagNo, [ItemId] = @ItemId, [NetWeight] = @NetWeight, [WastePerGm] = @WastePerGm, [WastePercent] = @WastePercent, [Qty] = @Qty, [Pieces] = @Pieces, [Karat] = @Karat, [Description] = @Description, [ScanDate] = @ScanDate, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            // Deletes by key only. Because no foreign key exists, detail rows are not blocked or
            // cascaded by anything in this migration.
            CreateStoredProcedure(
                "dbo.ScanDetail_Delete",
                p => new
                    {
                        Id = p.Long(),
                    },
                body:
                    @"DELETE [dbo].[ScanDetails]
                      WHERE ([Id] = @Id)"
            );
            
            // Follows the same pattern as the detail insert: insert the row, capture
            // scope_identity() as @ScanId, then select it back so the new key is returned as a
            // result row.
            CreateStoredProcedure(
                "dbo.Scan_Insert",
                p => new
                    {
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Scans]([ScanDate], [Status], [BranchId], [UserId])
                      VALUES (@ScanDate, @Status, @BranchId, @UserId)
                      
                      DECLARE @ScanId bigint
                      SELECT @ScanId = [ScanId]
                      FROM [dbo].[Scans]
                      WHERE @@ROWCOUNT > 0 AND [ScanId] = scope_identity()
                      
                      SELECT t0.[ScanId]
                      FROM [dbo].[Scans] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[ScanId] = @ScanId"
            );
            
            // Replaces all four non-key columns of the matching scan. It does not change the
            // detail rows that copy these values.
            CreateStoredProcedure(
                "dbo.Scan_Update",
                p => new
                    {
                        ScanId = p.Long(),
                        ScanDate = p.DateTime(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Scans]
                      SET [ScanDate] = @ScanDate, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([ScanId] = @ScanId)"
            );
            
            // Removing a scan leaves any ScanDetails rows with that ScanId in place.
            CreateStoredProcedure(
                "dbo.Scan_Delete",
                p => new
                    {
                        ScanId = p.Long(),
                    },
                body:
                    @"DELETE [dbo].[Scans]
                      WHERE ([ScanId] = @ScanId)"
            );
            
        }
        
        /// <summary>
        /// Reverses Up, dropping the procedures before the tables they reference. Rolling back
        /// discards all scan data.
        /// </summary>
        public override void Down()
        {
            DropStoredProcedure("dbo.Scan_Delete");
            DropStoredProcedure("dbo.Scan_Update");
            DropStoredProcedure("dbo.Scan_Insert");
            DropStoredProcedure("dbo.ScanDetail_Delete");
            DropStoredProcedure("dbo.ScanDetail_Update");
            DropStoredProcedure("dbo.ScanDetail_Insert");
            // The two tables have no foreign key between them, so they can be dropped in either
            // order.
            DropTable("dbo.Scans");
            DropTable("dbo.ScanDetails");
        }
    }
}
