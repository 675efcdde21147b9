/*
 * Adds an AbbreviationLength decimal column to the software settings table and rewrites the two
 * stored procedures that insert and update those settings so they carry the new value. Up adds the
 * column first, because both procedure bodies name it and SQL Server rejects a procedure that
 * references a missing column of an existing table. Down removes the column and then throws, so
 * rolling back past this migration cannot finish.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addAbbreviationLengthtosoftwareSetting : DbMigration
    {
        /// <summary>
        /// Procedure parameters are bound by name, so their order inside each anonymous object need
        /// not match the column order in the SQL text.
        /// </summary>
        public override void Up()
        {
            // The column is non-nullable with precision 18 and scale 3, so it holds up to 15
            // digits before the decimal point and 3 after, for example 12.345.
            AddColumn("dbo.SoftwareSettings", "AbbreviationLength", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // After the insert, the new key is read through scope_identity and returned as a
            // one-row Id result. Each @@ROWCOUNT > 0 check makes its SELECT return nothing when
            // the statement before it touched no rows.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Insert",
                p => new
                    {
                        Origin = p.String(),
                        SaleRateFixing = p.String(),
                        ManualKarat = p.String(),
                        GoldRateType = p.String(),
                        ToFixed = p.Decimal(precision: 18, scale: 3),
                        WeightFixed = p.Decimal(precision: 18, scale: 3),
                        WeightInGm = p.Decimal(precision: 18, scale: 3),
                        DefualtGoldRateType = p.String(),
                        DefaulKarat = p.String(),
                        ReportPassword = p.String(),
                        JewelManagerType = p.Boolean(),
                        TWWithStoneW = p.String(),
                        TWWithAdditionalWeight = p.Boolean(),
                        AbbreviationLength = p.Decimal(precision: 18, scale: 3),
                        Date = p.DateTime(),
                    },
                body:
                    @"INSERT [dbo].[SoftwareSettings]([Origin], [SaleRateFixing], [ManualKarat], [GoldRateType], [WeightInGm], [ToFixed], [WeightFixed], [DefualtGoldRateType], [DefaulKarat], [ReportPassword], [JewelManagerType], [TWWithStoneW], [TWWithAdditionalWeight], [AbbreviationLength], [Date])
                      VALUES (@Origin, @SaleRateFixing, @ManualKarat, @GoldRateType, @WeightInGm, @ToFixed, @WeightFixed, @DefualtGoldRateType, @DefaulKarat, @ReportPassword, @JewelManagerType, @TWWithStoneW, @TWWithAdditionalWeight, @AbbreviationLength, @Date)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SoftwareSettings]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SoftwareSettings] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column of the row matching @Id is overwritten, so AbbreviationLength must be
            // given its intended value on every update, not only when it changes. No row changes
            // when the Id is absent.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Update",
                p => new
                    {
                        Id = p.Int(),
                        Origin = p.String(),
                        SaleRateFixing = p.String(),
                        ManualKarat = p.String(),
                        GoldRateType = p.String(),
                        ToFixed = p.Decimal(precision: 18, scale: 3),
                        WeightFixed = p.Decimal(precision: 18, scale: 3),
                        WeightInGm = p.Decimal(precision: 18, scale: 3),
                        DefualtGoldRateType = p.String(),
                        DefaulKarat = p.String(),
                        ReportPassword = p.String(),
                        JewelManagerType = p.Boolean(),
                        TWWithStoneW = p.String(),
                        TWWithAdditionalWeight = p.Boolean(),
                        AbbreviationLength = p.Decimal(precision: 18, scale: 3),
                        Date = p.DateTime(),
                    },
                body:
                    @"UPDATE [dbo].[SoftwareSettings]
                      SET [Origin] = @Origin, [SaleRateFixing] = @SaleRateFixing, [ManualKarat] = @ManualKarat, [GoldRateType] = @GoldRateType, [WeightInGm] = @WeightInGm, [ToFixed] = @ToFixed, [WeightFixed] = @WeightFixed, [DefualtGoldRateType] = @DefualtGoldRateType, [DefaulKarat] = @DefaulKarat, [ReportPassword] = @ReportPassword, [JewelManagerType] = @JewelManagerType, [TWWithStoneW] = @TWWithStoneW, [TWWithAdditionalWeight] = @TWWithAdditionalWeight, [AbbreviationLength] = @AbbreviationLength, [Date] = @Date
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            DropColumn("dbo.SoftwareSettings", "AbbreviationLength");
            // The exception is thrown after DropColumn is requested, so any downgrade through this
            // migration fails at this point.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
