/*
 * Creates one SQL Server table and three stored procedures that insert, update and delete its
 * rows, using the Entity Framework 6 code-first migration API, and removes all four again on
 * rollback. Up builds the table first and then the procedures that read and write it. Down drops
 * them in reverse order. Each procedure's parameters match the table columns one for one, except
 * that Insert leaves out the identity key GaiaiId and returns it as a result instead.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Galai : DbMigration
    {
        /// <summary>
        /// Up runs when the migration is applied. The table is created before the procedures so
        /// that their bodies refer to a table and columns that already exist.
        /// </summary>
        public override void Up()
        {
            // Every column is NOT NULL except UserId, which c.String() leaves nullable with no
            // length, so it maps to nvarchar(max). Each decimal uses precision 18 and scale 3,
            // which allows 15 digits before the point and 3 after: 12.345 is stored as is, and SQL
            // Server rounds 12.3456 to 12.346. GaiaiId is an identity column, so the database
            // assigns its value and nothing ever passes it in on insert.
            CreateTable(
                "dbo.Galais",
                c => new
                    {
                        GaiaiId = c.Int(nullable: false, identity: true),
                        GalaiNo = c.Int(nullable: false),
                        BillNo = c.Int(nullable: false),
                        FMeltDate = c.DateTime(nullable: false),
                        TMeltDate = c.DateTime(nullable: false),
                        Date = c.DateTime(nullable: false),
                        GoldForMelting = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GoldPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Polish21K = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Polish22K = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Polish24K = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Polish18K = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GoldwithStone = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GoldWithOutStone = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LessStone = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ReadyForMelt = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RecoverdPiece = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Loss = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BarWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LabortaryPoint = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalPureWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UserId = c.String(),
                    })
                .PrimaryKey(t => t.GaiaiId);
            
            // Insert takes every column except GaiaiId. After the INSERT, scope_identity() returns
            // the identity value made in this scope, so rows inserted by triggers do not affect
            // it. The @@ROWCOUNT > 0 guard means no key is read when the insert wrote nothing. The
            // last SELECT returns the new key as a one-row result, which Entity Framework reads
            // back into the entity's key.
            CreateStoredProcedure(
                "dbo.Galai_Insert",
                p => new
                    {
                        GalaiNo = p.Int(),
                        BillNo = p.Int(),
                        FMeltDate = p.DateTime(),
                        TMeltDate = p.DateTime(),
                        Date = p.DateTime(),
                        GoldForMelting = p.Decimal(precision: 18, scale: 3),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        Polish21K = p.Decimal(precision: 18, scale: 3),
                        Polish22K = p.Decimal(precision: 18, scale: 3),
                        Polish24K = p.Decimal(precision: 18, scale: 3),
                        Polish18K = p.Decimal(precision: 18, scale: 3),
                        GoldwithStone = p.Decimal(precision: 18, scale: 3),
                        GoldWithOutStone = p.Decimal(precision: 18, scale: 3),
                        LessStone = p.Decimal(precision: 18, scale: 3),
                        ReadyForMelt = p.Decimal(precision: 18, scale: 3),
                        RecoverdPiece = p.Decimal(precision: 18, scale: 3),
                        Loss = p.Decimal(precision: 18, scale: 3),
                        BarWeight = p.Decimal(precision: 18, scale: 3),
                        LabortaryPoint = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Galais]([GalaiNo], [BillNo], [FMeltDate], [TMeltDate], [Date], [GoldForMelting], [GoldPrice], [Polish21K], [Polish22K], [Polish24K], [Polish18K], [GoldwithStone], [GoldWithOutStone], [LessStone], [ReadyForMelt], [RecoverdPiece], [Loss], [BarWeight], [LabortaryPoint], [TotalPureWeight], [UserId])
                      VALUES (@GalaiNo, @BillNo, @FMeltDate, @TMeltDate, @Date, @GoldForMelting, @GoldPrice, @Polish21K, @Polish22K, @Polish24K, @Polish18K, @GoldwithStone, @GoldWithOutStone, @LessStone, @ReadyForMelt, @RecoverdPiece, @Loss, @BarWeight, @LabortaryPoint, @TotalPureWeight, @UserId)
                      
                      DECLARE @GaiaiId int
                      SELECT @GaiaiId = [GaiaiId]
                      FROM [dbo].[Galais]
                      WHERE @@ROWCOUNT > 0 AND [GaiaiId] = scope_identity()
                      
                      SELECT t0.[GaiaiId]
                      FROM [dbo].[Galais] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[GaiaiId] = @GaiaiId"
            );
            
            // Update overwrites all 21 non-key columns of the row whose GaiaiId matches, even
            // columns whose values have not changed. Because the WHERE clause tests only the key,
            // an unknown GaiaiId updates zero rows and raises no error.
            CreateStoredProcedure(
                "dbo.Galai_Update",
                p => new
                    {
                        GaiaiId = p.Int(),
                        GalaiNo = p.Int(),
                        BillNo = p.Int(),
                        FMeltDate = p.DateTime(),
                        TMeltDate = p.DateTime(),
                        Date = p.DateTime(),
                        GoldForMelting = p.Decimal(precision: 18, scale: 3),
                        GoldPrice = p.Decimal(precision: 18, scale: 3),
                        Polish21K = p.Decimal(precision: 18, scale: 3),
                        Polish22K = p.Decimal(precision: 18, scale: 3),
                        Polish24K = p.Decimal(precision: 18, scale: 3),
                        Polish18K = p.Decimal(precision: 18, scale: 3),
                        GoldwithStone = p.Decimal(precision: 18, scale: 3),
                        GoldWithOutStone = p.Decimal(precision: 18, scale: 3),
                        LessStone = p.Decimal(precision: 18, scale: 3),
                        ReadyForMelt = p.Decimal(precision: 18, scale: 3),
                        RecoverdPiece = p.Decimal(precision: 18, scale: 3),
                        Loss = p.Decimal(precision: 18, scale: 3),
                        BarWeight = p.Decimal(precision: 18, scale: 3),
                        LabortaryPoint = p.Decimal(precision: 18, scale: 3),
                        TotalPureWeight = p.Decimal(precision: 18, scale: 3),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Galais]
                      SET [GalaiNo] = @GalaiNo, [BillNo] = @BillNo, [FMeltDate] = @FMeltDate, [TMeltDate] = @TMeltDate, [Date] = @Date, [GoldForMelting] = @GoldForMelting, [GoldPrice] = @GoldPrice, [Polish21K] = @Polish21K, [Polish22K] = @Polish22K, [Polish24K] = @Polish24K, [Polish18K] = @Polish18K, [GoldwithStone] = @GoldwithStone, [GoldWithOutStone] = @GoldWithOutStone, [LessStone] = @LessStone, [ReadyForMelt] = @ReadyForMelt, [RecoverdPiece] = @RecoverdPiece, [Loss] = @Loss, [BarWeight] = @BarWeight, [LabortaryPoint] = @LabortaryPoint, [TotalPureWeight] = @TotalPureWeight, [UserId] = @UserId
                      WHERE ([GaiaiId] = @GaiaiId)"
            );
            
            // Delete matches on the key alone. An id with no row deletes nothing and raises no
            // error.
            CreateStoredProcedure(
                "dbo.Galai_Delete",
                p => new
                    {
                        GaiaiId = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[Galais]
                      WHERE ([GaiaiId] = @GaiaiId)"
            );
            
        }
        
        /// <summary>
        /// Down undoes Up in the reverse order, so each object is removed before the one it was
        /// built on.
        /// </summary>
        public override void Down()
        {
            // The procedures go first because their bodies name dbo.Galais. The order among the
            // three does not matter, since none of them calls another.
            DropStoredProcedure("dbo.Galai_Delete");
            DropStoredProcedure("dbo.Galai_Update");
            DropStoredProcedure("dbo.Galai_Insert");
            // Dropping the table also discards every row stored in it, so rolling back this
            // migration does not keep the data.
            DropTable("dbo.Galais");
        }
    }
}
