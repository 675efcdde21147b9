/*
 * An Entity Framework 6 migration that adds DollarRate and SalePrice decimal columns to
 * StonesDetails and replaces the StonesNames DollarRate column with a Rate column. Up changes the
 * columns first and then rewrites the insert and update stored procedures for both tables so that
 * they read and write the new columns. Down reverses the column changes and then throws, so the
 * stored procedures are never set back.
 */
using System;
using System.Data.Entity.Migrations;

namespace WebAPI.Migrations {
    public partial class adddollarandsalepriceinstoneDetail : DbMigration {
        public override void Up() {
            // Precision 18 with scale 3 allows 15 digits before the decimal point and 3 after it,
            // for example 123456789012345.678.
            AddColumn("dbo.StonesDetails", "DollarRate", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.StonesDetails", "SalePrice", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Rate is added before DollarRate is dropped, but nothing in between copies the old
            // values across, so existing StonesNames rates do not carry over into Rate. Its scale
            // is 2, while the StonesDetails Rate parameters below use scale 3.
            AddColumn("dbo.StonesNames", "Rate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            DropColumn("dbo.StonesNames", "DollarRate");
            // The procedures are altered only after the column changes, because their bodies name
            // DollarRate, SalePrice and Rate, which must already exist. The insert looks up the
            // new row by scope_identity(), which limits it to the identity made in this scope. The
            // second @@ROWCOUNT check then depends on that lookup, so the final SELECT returns the
            // Id only when the lookup found the row.
            AlterStoredProcedure(
                "dbo.StonesDetail_Insert",
                p => new
                    {
                        TagNo = p.String(maxLength: 200),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        DollarRate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StockId = p.Long(),
                        StoneTypeId = p.Int(),
                        StoneTypeName = p.String(maxLength: 100),
                        StoneId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 128, storeType: "nvarchar"),
                    },
                body:
                    @"INSERT [dbo].[StonesDetails]([TagNo], [WorkerId], [StoneWeight], [BeedsPrice], [DiamondPrice], [Qty], [Rate], [DollarRate], [Price], [SalePrice], [GiveReceive], [StockId], [StoneTypeId], [StoneTypeName], [StoneId], [ColorId], [CutId], [ClearityId], [BranchId], [UserId])
                      VALUES (@TagNo, @WorkerId, @StoneWeight, @BeedsPrice, @DiamondPrice, @Qty, @Rate, @DollarRate, @Price, @SalePrice, @GiveReceive, @StockId, @StoneTypeId, @StoneTypeName, @StoneId, @ColorId, @CutId, @ClearityId, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StonesDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StonesDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // The update sets every column, including the new DollarRate and SalePrice, on the
            // single row whose Id matches. It returns no result set, so an Id that matches no row
            // changes nothing.
            AlterStoredProcedure(
                "dbo.StonesDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        TagNo = p.String(maxLength: 200),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        DollarRate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StockId = p.Long(),
                        StoneTypeId = p.Int(),
                        StoneTypeName = p.String(maxLength: 100),
                        StoneId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 128, storeType: "nvarchar"),
                    },
                body:
                    @"UPDATE [dbo].[StonesDetails]
                      SET [TagNo] = @TagNo, [WorkerId] = @WorkerId, [StoneWeight] = @StoneWeight, [BeedsPrice] = @BeedsPrice, [DiamondPrice] = @DiamondPrice, [Qty] = @Qty, [Rate] = @Rate, [DollarRate] = @DollarRate, [Price] = @Price, [SalePrice] = @SalePrice, [GiveReceive] = @GiveReceive, [StockId] = @StockId, [StoneTypeId] = @StoneTypeId, [StoneTypeName] = @StoneTypeName, [StoneId] = @StoneId, [ColorId] = @ColorId, [CutId] = @CutId, [ClearityId] = @ClearityId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            // The StonesName insert now writes Rate instead of the dropped DollarRate. It returns
            // the new StoneId through the same scope_identity() lookup and @@ROWCOUNT steps as the
            // StonesDetail insert.
            AlterStoredProcedure(
                "dbo.StonesName_Insert",
                p => new
                    {
                        StoneTypeId = p.Int(),
                        StoneName = p.String(maxLength: 100),
                        Rate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"INSERT [dbo].[StonesNames]([StoneTypeId], [StoneName], [Rate])
                      VALUES (@StoneTypeId, @StoneName, @Rate)
                      
                      DECLARE @StoneId int
                      SELECT @StoneId = [StoneId]
                      FROM [dbo].[StonesNames]
                      WHERE @@ROWCOUNT > 0 AND [StoneId] = scope_identity()
                      
                      SELECT t0.[StoneId]
                      FROM [dbo].[StonesNames] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[StoneId] = @StoneId"
            );
            
            // The StonesName update rewrites StoneTypeId, StoneName and Rate for the row whose
            // StoneId matches.
            AlterStoredProcedure(
                "dbo.StonesName_Update",
                p => new
                    {
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        StoneName = p.String(maxLength: 100),
                        Rate = p.Decimal(precision: 18, scale: 2),
                    },
                body:
                    @"UPDATE [dbo].[StonesNames]
                      SET [StoneTypeId] = @StoneTypeId, [StoneName] = @StoneName, [Rate] = @Rate
                      WHERE ([StoneId] = @StoneId)"
            );
            
        }
        
        /// <summary>
        /// Down works through the column changes of Up in reverse, then throws before touching any
        /// stored procedure.
        /// </summary>
        public override void Down() {
            // DollarRate is added back before Rate is dropped, mirroring the order used in Up. As
            // in Up, no step copies the values, so the restored DollarRate column does not get the
            // Rate figures.
            AddColumn("dbo.StonesNames", "DollarRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            DropColumn("dbo.StonesNames", "Rate");
            // SalePrice and DollarRate are dropped from StonesDetails together with any values
            // stored in them.
            DropColumn("dbo.StonesDetails", "SalePrice");
            DropColumn("dbo.StonesDetails", "DollarRate");
            // The throw comes after the column changes, so the procedures altered in Up are left
            // as they are, still naming the columns that Down has just dropped.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
