/*
 * Adds a nullable SilverGram column to the GoldRates table and rewrites the GoldRate_Insert and
 * GoldRate_Update stored procedures so that they read and write it along with every other rate
 * column. Up adds the column first and then alters both procedures. The procedure parameters are
 * named after the table columns, and the bodies pass each parameter into its matching column. Down
 * drops the column and then throws, so this migration cannot be rolled back past this point by the
 * migration runner. A Designer partial supplies the migration Id and the model snapshot that this
 * step targets.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class silverInGoldRate : DbMigration
    {
        /// <summary>
        /// Runs when the database is moved up to this migration. The column must be added before
        /// the procedures are altered, because both new bodies name [SilverGram]. SQL Server checks
        /// column names on existing tables when a procedure is altered, so the reverse order would
        /// fail.
        /// </summary>
        public override void Up()
        {
            // No nullable flag or default value is given, so the column is created nullable. Rows
            // that already exist get NULL rather than 0 until an update writes a value.
            AddColumn("dbo.GoldRates", "SilverGram", c => c.Double());
            // Replaces the whole insert procedure rather than patching it, so the parameter list
            // and the column list must be kept in step. Each new column needs a parameter here and
            // a matching entry in both the INSERT column list and the VALUES list. After
            // inserting, the body reads back the new key. The body uses scope_identity() so that
            // it only sees the identity value created in this scope. The @@ROWCOUNT > 0 guard
            // yields no key if the insert wrote no row. The final SELECT returns GoldRateId as a
            // one-column result set.
            AlterStoredProcedure(
                "dbo.GoldRate_Insert",
                p => new
                    {
                        RateDate = p.DateTime(),
                        K12 = p.Double(),
                        K13 = p.Double(),
                        K14 = p.Double(),
                        K15 = p.Double(),
                        K16 = p.Double(),
                        K17 = p.Double(),
                        K18 = p.Double(),
                        K19 = p.Double(),
                        K20 = p.Double(),
                        K21 = p.Double(),
                        K22 = p.Double(),
                        K23 = p.Double(),
                        K24 = p.Double(),
                        KPladium = p.Double(),
                        KPlatinum = p.Double(),
                        K12Gram10 = p.Double(),
                        K13Gram10 = p.Double(),
                        K14Gram10 = p.Double(),
                        K15Gram10 = p.Double(),
                        K16Gram10 = p.Double(),
                        K17Gram10 = p.Double(),
                        K18Gram10 = p.Double(),
                        K19Gram10 = p.Double(),
                        K20Gram10 = p.Double(),
                        K21Gram10 = p.Double(),
                        K22Gram10 = p.Double(),
                        K23Gram10 = p.Double(),
                        K24Gram10 = p.Double(),
                        K12Tola = p.Double(),
                        K13Tola = p.Double(),
                        K14Tola = p.Double(),
                        K15Tola = p.Double(),
                        K16Tola = p.Double(),
                        K17Tola = p.Double(),
                        K18Tola = p.Double(),
                        K19Tola = p.Double(),
                        K20Tola = p.Double(),
                        K21Tola = p.Double(),
                        K22Tola = p.Double(),
                        K23Tola = p.Double(),
                        K24Tola = p.Double(),
                        PladiumTola = p.Double(),
                        PlatinumTola = p.Double(),
                        P = p.Double(),
                        PGram10 = p.Double(),
                        PTola = p.Double(),
                        S = p.Double(),
                        SGram10 = p.Double(),
                        STola = p.Double(),
                        DollorOunceRate = p.Double(),
                        SilverGram = p.Double(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[GoldRates]([RateDate], [K12], [K13], [K14], [K15], [K16], [K17], [K18], [K19], [K20], [K21], [K22], [K23], [K24], [KPladium], [KPlatinum], [K12Gram10], [K13Gram10], [K14Gram10], [K15Gram10], [K16Gram10], [K17Gram10], [K18Gram10], [K19Gram10], [K20Gram10], [K21Gram10], [K22Gram10], [K23Gram10], [K24Gram10], [K12Tola], [K13Tola], [K14Tola], [K15Tola], [K16Tola], [K17Tola], [K18Tola], [K19Tola], [K20Tola], [K21Tola], [K22Tola], [K23Tola], [K24Tola], [PladiumTola], [PlatinumTola], [P], [PGram10], [PTola], [S], [SGram10], [STola], [DollorOunceRate], [SilverGram], [BranchId], [UserId])
                      VALUES (@RateDate, @K12, @K13, @K14, @K15, @K16, @K17, @K18, @K19, @K20, @K21, @K22, @K23, @K24, @KPladium, @KPlatinum, @K12Gram10, @K13Gram10, @K14Gram10, @K15Gram10, @K16Gram10, @K17Gram10, @K18Gram10, @K19Gram10, @K20Gram10, @K21Gram10, @K22Gram10, @K23Gram10, @K24Gram10, @K12Tola, @K13Tola, @K14Tola, @K15Tola, @K16Tola, @K17Tola, @K18Tola, @K19Tola, @K20Tola, @K21Tola, @K22Tola, @K23Tola, @K24Tola, @PladiumTola, @PlatinumTola, @P, @PGram10, @PTola, @S, @SGram10, @STola, @DollorOunceRate, @SilverGram, @BranchId, @UserId)
                      
                      DECLARE @GoldRateId int
                      SELECT @GoldRateId = [GoldRateId]
                      FROM [dbo].[GoldRates]
                      WHERE @@ROWCOUNT > 0 AND [GoldRateId] = scope_identity()
                      
                      SELECT t0.[GoldRateId]
                      FROM [dbo].[GoldRates] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[GoldRateId] = @GoldRateId"
            );
            
            // Replaces the update procedure. It overwrites every column of the row whose
            // GoldRateId matches, with no partial update. A caller that leaves SilverGram unset
            // therefore writes NULL into it. If no row has that id, the UPDATE changes nothing and
            // raises no error in the body. GoldRateId appears only in the WHERE clause and is
            // never assigned.
            AlterStoredProcedure(
                "dbo.GoldRate_Update",
                p => new
                    {
                        GoldRateId = p.Int(),
                        RateDate = p.DateTime(),
                        K12 = p.Double(),
                        K13 = p.Double(),
                        K14 = p.Double(),
                        K15 = p.Double(),
                        K16 = p.Double(),
                        K17 = p.Double(),
                        K18 = p.Double(),
                        K19 = p.Double(),
                        K20 = p.Double(),
                        K21 = p.Double(),
                        K22 = p.Double(),
                        K23 = p.Double(),
                        K24 = p.Double(),
                        KPladium = p.Double(),
                        KPlatinum = p.Double(),
                        K12Gram10 = p.Double(),
                        K13Gram10 = p.Double(),
                        K14Gram10 = p.Double(),
                        K15Gram10 = p.Double(),
                        K16Gram10 = p.Double(),
                        K17Gram10 = p.Double(),
                        K18Gram10 = p.Double(),
                        K19Gram10 = p.Double(),
                        K20Gram10 = p.Double(),
                        K21Gram10 = p.Double(),
                        K22Gram10 = p.Double(),
                        K23Gram10 = p.Double(),
                        K24Gram10 = p.Double(),
                        K12Tola = p.Double(),
                        K13Tola = p.Double(),
                        K14Tola = p.Double(),
                        K15Tola = p.Double(),
                        K16Tola = p.Double(),
                        K17Tola = p.Double(),
                        K18Tola = p.Double(),
                        K19Tola = p.Double(),
                        K20Tola = p.Double(),
                        K21Tola = p.Double(),
                        K22Tola = p.Double(),
                        K23Tola = p.Double(),
                        K24Tola = p.Double(),
                        PladiumTola = p.Double(),
                        PlatinumTola = p.Double(),
                        P = p.Double(),
                        PGram10 = p.Double(),
                        PTola = p.Double(),
                        S = p.Double(),
                        SGram10 = p.Double(),
                        STola = p.Double(),
                        DollorOunceRate = p.Double(),
                        SilverGram = p.Double(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[GoldRates]
                      SET [RateDate] = @RateDate, [K12] = @K12, [K13] = @K13, [K14] = @K14, [K15] = @K15, [K16] = @K16, [K17] = @K17, [K18] = @K18, [K19] = @K19, [K20] = @K20, [K21] = @K21, [K22] = @K22, [K23] = @K23, [K24] = @K24, [KPladium] = @KPladium, [KPlatinum] = @KPlatinum, [K12Gram10] = @K12Gram10, [K13Gram10] = @K13Gram10, [K14Gram10] = @K14Gram10, [K15Gram10] = @K15Gram10, [K16Gram10] = @K16Gram10, [K17Gram10] = @K17Gram10, [K18Gram10] = @K18Gram10, [K19Gram10] = @K19Gram10, [K20Gram10] = @K20Gram10, [K21Gram10] = @K21Gram10, [K22Gram10] = @K22Gram10, [K23Gram10] = @K23Gram10, [K24Gram10] = @K24Gram10, [K12Tola] = @K12Tola, [K13Tola] = @K13Tola, [K14Tola] = @K14Tola, [K15Tola] = @K15Tola, [K16Tola] = @K16Tola, [K17Tola] = @K17Tola, [K18Tola] = @K18Tola, [K19Tola] = @K19Tola, [K20Tola] = @K20Tola, [K21Tola] = @K21Tola, [K22Tola] = @K22Tola, [K23Tola] = @K23Tola, [K24Tola] = @K24Tola, [PladiumTola] = @PladiumTola, [PlatinumTola] = @PlatinumTola, [P] = @P, [PGram10] = @PGram10, [PTola] = @PTola, [S] = @S, [SGram10] = @SGram10, [STola] = @STola, [DollorOunceRate] = @DollorOunceRate, [SilverGram] = @SilverGram, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([GoldRateId] = @GoldRateId)"
            );
            
        }
        
        /// <summary>
        /// Runs when the database is moved down past this migration. The DropColumn is recorded
        /// before the throw. The NotSupportedException then ends Down, because the previous
        /// procedure bodies are not scaffolded here. A downgrade that crosses this migration stops
        /// with that exception instead of restoring the old procedures.
        /// </summary>
        public override void Down()
        {
            // This removes the SilverGram column and any silver-per-gram values stored in it. The
            // insert and update procedures altered in Up still name this column.
            DropColumn("dbo.GoldRates", "SilverGram");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
