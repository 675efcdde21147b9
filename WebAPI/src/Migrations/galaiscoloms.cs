/*
 * Extends the Galais table with karat, pricing and description columns, then redefines the insert
 * and update stored procedures so they read and write those columns as well. Up adds the columns
 * first and alters the procedures second, because each procedure body names the new columns and
 * would fail to compile against a table that lacks them. Down removes the same five columns and
 * then throws, so it does not restore the earlier procedure bodies.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class galaiscoloms : DbMigration
    {
        public override void Up()
        {
            // Karat and Desciption are nullable strings, so existing rows can keep no value. Both
            // procedure parameters carry the same maximum lengths as these columns, 10 and 100
            // characters.
            AddColumn("dbo.Galais", "Karat", c => c.String(maxLength: 10));
            // The money-like columns use scale 2, while the weight and price parameters below use
            // scale 3. For example, a stored TotalPrice of 1234.567 is kept as 1234.57. The column
            // is declared non-nullable, so every existing row must get a value when it is added.
            AddColumn("dbo.Galais", "TotalPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Galais", "OtherCharges", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Galais", "Extra", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Galais", "Desciption", c => c.String(maxLength: 100));
            // Rebuilds the insert procedure with the three new decimal parameters and the two new
            // string parameters added to the parameter list, the column list and the VALUES list.
            // After the insert, it reads back the key created by scope_identity() and returns it
            // as a single-column result. The @@ROWCOUNT > 0 checks make an insert that affected no
            // rows return an empty result instead of a key. For example, when one row is inserted
            // the first SELECT finds it and sets @GaiaiId, and the second SELECT then returns that
            // one key value.
            AlterStoredProcedure(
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
                        TotalPrice = p.Decimal(precision: 18, scale: 2),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Extra = p.Decimal(precision: 18, scale: 2),
                        Karat = p.String(maxLength: 10),
                        Desciption = p.String(maxLength: 100),
                        UserId = p.String(maxLength: 450),
                    },
                body:
                    @"INSERT [dbo].[Galais]([GalaiNo], [BillNo], [Karat], [FMeltDate], [TMeltDate], [Date], [GoldForMelting], [GoldPrice], [Polish21K], [Polish22K], [Polish24K], [Polish18K], [GoldwithStone], [GoldWithOutStone], [LessStone], [ReadyForMelt], [RecoverdPiece], [Loss], [BarWeight], [LabortaryPoint], [TotalPureWeight], [TotalPrice], [OtherCharges], [Extra], [Desciption], [UserId])
                      VALUES (@GalaiNo, @BillNo, @Karat, @FMeltDate, @TMeltDate, @Date, @GoldForMelting, @GoldPrice, @Polish21K, @Polish22K, @Polish24K, @Polish18K, @GoldwithStone, @GoldWithOutStone, @LessStone, @ReadyForMelt, @RecoverdPiece, @Loss, @BarWeight, @LabortaryPoint, @TotalPureWeight, @TotalPrice, @OtherCharges, @Extra, @Desciption, @UserId)
                      
                      DECLARE @GaiaiId int
                      SELECT @GaiaiId = [GaiaiId]
                      FROM [dbo].[Galais]
                      WHERE @@ROWCOUNT > 0 AND [GaiaiId] = scope_identity()
                      
                      SELECT t0.[GaiaiId]
                      FROM [dbo].[Galais] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[GaiaiId] = @GaiaiId"
            );
            
            // Rebuilds the update procedure so that every column, the new ones included, is
            // overwritten from its parameter for the row whose GaiaiId matches. A caller must
            // therefore supply every value, since any column passed as null is stored as null. No
            // row changes when the key does not match.
            AlterStoredProcedure(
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
                        TotalPrice = p.Decimal(precision: 18, scale: 2),
                        OtherCharges = p.Decimal(precision: 18, scale: 2),
                        Extra = p.Decimal(precision: 18, scale: 2),
                        Karat = p.String(maxLength: 10),
                        Desciption = p.String(maxLength: 100),
                        UserId = p.String(maxLength: 450),
                    },
                body:
                    @"UPDATE [dbo].[Galais]
                      SET [GalaiNo] = @GalaiNo, [BillNo] = @BillNo, [Karat] = @Karat, [FMeltDate] = @FMeltDate, [TMeltDate] = @TMeltDate, [Date] = @Date, [GoldForMelting] = @GoldForMelting, [GoldPrice] = @GoldPrice, [Polish21K] = @Polish21K, [Polish22K] = @Polish22K, [Polish24K] = @Polish24K, [Polish18K] = @Polish18K, [GoldwithStone] = @GoldwithStone, [GoldWithOutStone] = @GoldWithOutStone, [LessStone] = @LessStone, [ReadyForMelt] = @ReadyForMelt, [RecoverdPiece] = @RecoverdPiece, [Loss] = @Loss, [BarWeight] = @BarWeight, [LabortaryPoint] = @LabortaryPoint, [TotalPureWeight] = @TotalPureWeight, [TotalPrice] = @TotalPrice, [OtherCharges] = @OtherCharges, [Extra] = @Extra, [Desciption] = @Desciption, [UserId] = @UserId
                      WHERE ([GaiaiId] = @GaiaiId)"
            );
            
        }
        
        /// <summary>
        /// Reverses the column additions in the opposite order from Up.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Galais", "Desciption");
            DropColumn("dbo.Galais", "Extra");
            DropColumn("dbo.Galais", "OtherCharges");
            DropColumn("dbo.Galais", "TotalPrice");
            DropColumn("dbo.Galais", "Karat");
            // The throw comes after the drops, so the procedure bodies set by Up are not rebuilt
            // here. Anyone rolling back past this migration has to restore those procedures by
            // another means.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
