/*
 * Extends the StonesDetails table with seven nullable text columns for diamond grading data, and
 * redefines the insert and update stored procedures so they read and write those columns. The
 * class is an Entity Framework 6 code-based migration whose other partial half supplies its Id and
 * target model through IMigrationMetadata. Up runs the column additions first and then rewrites
 * both procedures, because the procedure bodies name the new columns and need them to exist. Down
 * removes the columns but then throws, so reverting past this migration is not carried through.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class diamondfieldsnew : DbMigration
    {
        /// <summary>
        /// Calls in Up are applied in the order written, so the AddColumn calls reach the table
        /// before either AlterStoredProcedure call that refers to the new columns.
        /// </summary>
        public override void Up()
        {
            // Each c.String() with no length or nullability options gives a nullable unbounded
            // text column, so rows that already exist get NULL in all seven new columns.
            AddColumn("dbo.StonesDetails", "Shape", c => c.String());
            AddColumn("dbo.StonesDetails", "Spots", c => c.String());
            AddColumn("dbo.StonesDetails", "CertificateNo", c => c.String());
            AddColumn("dbo.StonesDetails", "Table", c => c.String());
            AddColumn("dbo.StonesDetails", "Polish", c => c.String());
            AddColumn("dbo.StonesDetails", "Symmetry", c => c.String());
            AddColumn("dbo.StonesDetails", "Fluorescence", c => c.String());
            
            // The parameter list follows the column order of the INSERT. Decimal parameters
            // declared with precision 18 and scale 3 keep at most 15 digits before the point, and
            // SQL Server rounds any extra fraction, so 2.4567 is stored as 2.457.
            AlterStoredProcedure(
                "dbo.StonesDetail_Insert",
                p => new
                    {
                        TagNo = p.String(),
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
                        StoneTypeName = p.String(),
                        Shape = p.String(),
                        Spots = p.String(),
                        CertificateNo = p.String(),
                        Table = p.String(),
                        Polish = p.String(),
                        Symmetry = p.String(),
                        Fluorescence = p.String(),
                        StoneId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StonesDetails]([TagNo], [WorkerId], [StoneWeight], [BeedsPrice], [DiamondPrice], [Qty], [Rate], [DollarRate], [Price], [SalePrice], [GiveReceive], [StockId], [StoneTypeId], [StoneTypeName], [Shape], [Spots], [CertificateNo], [Table], [Polish], [Symmetry], [Fluorescence], [StoneId], [ColorId], [CutId], [ClearityId], [BranchId], [UserId])
                      VALUES (@TagNo, @WorkerId, @StoneWeight, @BeedsPrice, @DiamondPrice, @Qty, @Rate, @DollarRate, @Price, @SalePrice, @GiveReceive, @StockId, @StoneTypeId, @StoneTypeName, @Shape, @Spots, @CertificateNo, @Table, @Polish, @Symmetry, @Fluorescence, @StoneId, @ColorId, @CutId, @ClearityId, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StonesDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StonesDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column except Id is assigned from a parameter with no COALESCE, so passing
            // NULL for a field such as Polish clears the stored value rather than leaving it
            // unchanged. The WHERE clause matches exactly one row by Id, or none when the Id does
            // not exist.
            AlterStoredProcedure(
                "dbo.StonesDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        TagNo = p.String(),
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
                        StoneTypeName = p.String(),
                        Shape = p.String(),
                        Spots = p.String(),
                        CertificateNo = p.String(),
                        Table = p.String(),
                        Polish = p.String(),
                        Symmetry = p.String(),
                        Fluorescence = p.String(),
                        StoneId = p.Int(),
                        ColorId = p.Int(),
                        CutId = p.Int(),
                        ClearityId = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StonesDetails]
                      SET [TagNo] = @TagNo, [WorkerId] = @WorkerId, [StoneWeight] = @StoneWeight, [BeedsPrice] = @BeedsPrice, [DiamondPrice] = @DiamondPrice, [Qty] = @Qty, [Rate] = @Rate, [DollarRate] = @DollarRate, [Price] = @Price, [SalePrice] = @SalePrice, [GiveReceive] = @GiveReceive, [StockId] = @StockId, [StoneTypeId] = @StoneTypeId, [StoneTypeName] = @StoneTypeName, [Shape] = @Shape, [Spots] = @Spots, [CertificateNo] = @CertificateNo, [Table] = @Table, [Polish] = @Polish, [Symmetry] = @Symmetry, [Fluorescence] = @Fluorescence, [StoneId] = @StoneId, [ColorId] = @ColorId, [CutId] = @CutId, [ClearityId] = @ClearityId, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// The DropColumn calls run in the reverse order of the AddColumn calls in Up.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.StonesDetails", "Fluorescence");
            DropColumn("dbo.StonesDetails", "Symmetry");
            DropColumn("dbo.StonesDetails", "Polish");
            DropColumn("dbo.StonesDetails", "Table");
            DropColumn("dbo.StonesDetails", "CertificateNo");
            DropColumn("dbo.StonesDetails", "Spots");
            DropColumn("dbo.StonesDetails", "Shape");
            // This exception propagates out of Down, so any attempt to migrate the database below
            // this migration stops here with an error. The two procedures are not rewritten back
            // to their earlier column lists.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
