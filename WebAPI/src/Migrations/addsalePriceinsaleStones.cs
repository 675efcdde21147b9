/*
 * Adds a non-nullable SalePrice decimal column to the SaleSplitStoneDetails and SalesStoneDetails
 * tables. It then rewrites the insert and update stored procedures of both tables so they take a
 * @SalePrice parameter and write it to the new column. The columns are added first because the
 * altered procedure bodies name them. The other part of this partial class, in the designer file,
 * gives the migration its Id and reads its Target model from resources. Down drops the columns and
 * then throws, so this migration cannot be rolled back.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addsalePriceinsaleStones : DbMigration
    {
        /// <summary>
        /// Each call here only records a migration operation. The operations run in the order they
        /// are recorded, so the two AddColumn steps reach the database before the procedures that
        /// use the new column.
        /// </summary>
        public override void Up()
        {
            // With precision 18 and scale 3, the column holds up to 15 digits before the point and
            // 3 after, such as 123456789012345.678. This matches the procedure parameters below,
            // so a passed value is not rounded further.
            AddColumn("dbo.SaleSplitStoneDetails", "SalePrice", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // This is the same column definition as on the split table. Both detail tables keep an
            // identical SalePrice shape, and their procedures can be altered alike.
            AddColumn("dbo.SalesStoneDetails", "SalePrice", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            
            // The anonymous type declares the procedure's parameters and their SQL types. In the
            // body, each column in the INSERT list pairs by position with the parameter at the
            // same place in VALUES, so SalePrice sits tenth in both lists. After the insert, the
            // @@ROWCOUNT > 0 test lets @Id be read through scope_identity only when a row was
            // written. The last SELECT returns that Id as a one-row result for the caller, or no
            // row if nothing was inserted.
            AlterStoredProcedure(
                "dbo.SaleSplitStoneDetail_Insert",
                p => new
                    {
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 50),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"INSERT [dbo].[SaleSplitStoneDetails]([SalesNo], [TagNo], [WorkerId], [StoneWeight], [BeedsPrice], [DiamondPrice], [Qty], [Rate], [Price], [SalePrice], [GiveReceive], [StoneId], [StoneTypeId], [ColorId], [CutId], [ClearityId], [BranchId], [UserId])
                      VALUES (@SalesNo, @TagNo, @WorkerId, @StoneWeight, @BeedsPrice, @DiamondPrice, @Qty, @Rate, @Price, @SalePrice, @GiveReceive, @StoneId, @StoneTypeId, @ColorId, @CutId, @ClearityId, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SaleSplitStoneDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SaleSplitStoneDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column, SalePrice included, is overwritten from its parameter. A caller must
            // therefore pass the full row, not only the changed fields. Only rows whose Id equals
            // @Id are touched.
            AlterStoredProcedure(
                "dbo.SaleSplitStoneDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 50),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"UPDATE [dbo].[SaleSplitStoneDetails]
                      SET [SalesNo] = @SalesNo, [TagNo] = @TagNo, [WorkerId] = @WorkerId, [StoneWeight] = @StoneWeight, [BeedsPrice] = @BeedsPrice, [DiamondPrice] = @DiamondPrice, [Qty] = @Qty, [Rate] = @Rate, [Price] = @Price, [SalePrice] = @SalePrice, [GiveReceive] = @GiveReceive, [StoneId] = @StoneId, [StoneTypeId] = @StoneTypeId, [ColorId] = @ColorId, [CutId] = @CutId, [ClearityId] = @ClearityId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            // This has the same parameter list and the same insert-then-return-Id body as the
            // split-table insert, aimed at SalesStoneDetails. A later change to one of these two
            // procedures likely needs the same change in the other, or the tables will drift
            // apart.
            AlterStoredProcedure(
                "dbo.SalesStoneDetail_Insert",
                p => new
                    {
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 50),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"INSERT [dbo].[SalesStoneDetails]([SalesNo], [TagNo], [WorkerId], [StoneWeight], [BeedsPrice], [DiamondPrice], [Qty], [Rate], [Price], [SalePrice], [GiveReceive], [StoneId], [StoneTypeId], [ColorId], [CutId], [ClearityId], [BranchId], [UserId])
                      VALUES (@SalesNo, @TagNo, @WorkerId, @StoneWeight, @BeedsPrice, @DiamondPrice, @Qty, @Rate, @Price, @SalePrice, @GiveReceive, @StoneId, @StoneTypeId, @ColorId, @CutId, @ClearityId, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SalesStoneDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SalesStoneDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // This mirrors the split-table update for SalesStoneDetails. It writes all columns,
            // SalePrice included, where Id equals @Id.
            AlterStoredProcedure(
                "dbo.SalesStoneDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        SalesNo = p.Int(),
                        TagNo = p.String(maxLength: 50),
                        WorkerId = p.Int(),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        BeedsPrice = p.Decimal(precision: 18, scale: 3),
                        DiamondPrice = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Price = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        GiveReceive = p.Decimal(precision: 18, scale: 3),
                        StoneId = p.Int(),
                        StoneTypeId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"UPDATE [dbo].[SalesStoneDetails]
                      SET [SalesNo] = @SalesNo, [TagNo] = @TagNo, [WorkerId] = @WorkerId, [StoneWeight] = @StoneWeight, [BeedsPrice] = @BeedsPrice, [DiamondPrice] = @DiamondPrice, [Qty] = @Qty, [Rate] = @Rate, [Price] = @Price, [SalePrice] = @SalePrice, [GiveReceive] = @GiveReceive, [StoneId] = @StoneId, [StoneTypeId] = @StoneTypeId, [ColorId] = @ColorId, [CutId] = @CutId, [ClearityId] = @ClearityId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Down records the column drops in reverse order of Up and then throws. The exception
        /// leaves Down before any recorded operation can be run, so a downgrade past this migration
        /// fails as a whole.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.SalesStoneDetails", "SalePrice");
            DropColumn("dbo.SaleSplitStoneDetails", "SalePrice");
            // The procedure changes from Up are not undone here. The exception makes the downgrade
            // stop instead of leaving procedures that name a dropped column.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
