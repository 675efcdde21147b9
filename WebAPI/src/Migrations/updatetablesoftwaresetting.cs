/*
 * Adds a required boolean column TWWithStoneW to dbo.SoftwareSettings and redefines the table's
 * insert and update stored procedures so both write the new value. Up adds the column first,
 * because the new procedure bodies refer to it and would fail to compile against a table without
 * it. Down drops the column and then throws, so the procedures are left in their altered form.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class updatetablesoftwaresetting : DbMigration
    {
        /// <summary>
        /// Order matters here: the column is created before either procedure is altered, so their
        /// SQL can refer to [TWWithStoneW].
        /// </summary>
        public override void Up()
        {
            // Declared with nullable false, so every row must hold a value and callers of the
            // procedures must always pass @TWWithStoneW.
            AddColumn("dbo.SoftwareSettings", "TWWithStoneW", c => c.Boolean(nullable: false));
            // The parameter list is matched to the SQL by name, so its order may differ from the
            // column order in the INSERT. After inserting, the body reads back the new [Id]
            // through scope_identity() and returns it as a one-row result set. The @@ROWCOUNT > 0
            // guards yield no row if the insert affected nothing.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Insert",
                p => new
                    {
                        Origin = p.String(),
                        SaleRateFixing = p.String(),
                        ManualKarat = p.String(),
                        GoldRateType = p.String(),
                        WeightInGm = p.Decimal(precision: 18, scale: 3),
                        ToFixed = p.Decimal(precision: 18, scale: 3),
                        WeightFixed = p.Decimal(precision: 18, scale: 3),
                        DefualtGoldRateType = p.String(),
                        DefaulKarat = p.String(),
                        JewelManagerType = p.Boolean(),
                        ReportPassword = p.String(),
                        TWWithStoneW = p.Boolean(),
                        Date = p.DateTime(),
                    },
                body:
                    @"INSERT [dbo].[SoftwareSettings]([Origin], [SaleRateFixing], [ManualKarat], [GoldRateType], [WeightInGm], [ToFixed], [WeightFixed], [DefualtGoldRateType], [DefaulKarat], [ReportPassword], [JewelManagerType], [TWWithStoneW], [Date])
                      VALUES (@Origin, @SaleRateFixing, @ManualKarat, @GoldRateType, @WeightInGm, @ToFixed, @WeightFixed, @DefualtGoldRateType, @DefaulKarat, @ReportPassword, @JewelManagerType, @TWWithStoneW, @Date)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SoftwareSettings]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SoftwareSettings] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column is rewritten from its parameter, including TWWithStoneW. The row is
            // chosen only by @Id, so an unknown Id changes nothing and raises no error.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Update",
                p => new
                    {
                        Id = p.Int(),
                        Origin = p.String(),
                        SaleRateFixing = p.String(),
                        ManualKarat = p.String(),
                        GoldRateType = p.String(),
                        WeightInGm = p.Decimal(precision: 18, scale: 3),
                        ToFixed = p.Decimal(precision: 18, scale: 3),
                        WeightFixed = p.Decimal(precision: 18, scale: 3),
                        DefualtGoldRateType = p.String(),
                        DefaulKarat = p.String(),
                        JewelManagerType = p.Boolean(),
                        ReportPassword = p.String(),
                        TWWithStoneW = p.Boolean(),
                        Date = p.DateTime(),
                    },
                body:
                    @"UPDATE [dbo].[SoftwareSettings]
                      SET [Origin] = @Origin, [SaleRateFixing] = @SaleRateFixing, [ManualKarat] = @ManualKarat, [GoldRateType] = @GoldRateType, [WeightInGm] = @WeightInGm, [ToFixed] = @ToFixed, [WeightFixed] = @WeightFixed, [DefualtGoldRateType] = @DefualtGoldRateType, [DefaulKarat] = @DefaulKarat, [ReportPassword] = @ReportPassword, [JewelManagerType] = @JewelManagerType, [TWWithStoneW] = @TWWithStoneW, [Date] = @Date
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Runs only when this migration is reverted.
        /// </summary>
        public override void Down()
        {
            // The column is dropped before the exception, so that change takes effect even though
            // the method then throws.
            DropColumn("dbo.SoftwareSettings", "TWWithStoneW");
            // Always throws, so reverting past this migration stops here and the two procedures
            // are not rebuilt.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
