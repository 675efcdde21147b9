/*
 * Replaces the SoftwareSettings table's many separate setting columns with one string column,
 * settingDetail, and rewrites the insert and update stored procedures Entity Framework uses to
 * write that table. Up adds the new column, drops the fourteen old ones and then alters both
 * procedures to match the new shape. Down re-adds the old columns with their former types and
 * drops settingDetail. The migration id and target model come from the metadata half of this
 * partial class.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class updatesettingtable : DbMigration
    {
        public override void Up()
        {
            // settingDetail is a nullable string column. The migration copies no data into it, so
            // values held in the columns dropped below are not carried over.
            AddColumn("dbo.SoftwareSettings", "settingDetail", c => c.String());
            DropColumn("dbo.SoftwareSettings", "Origin");
            DropColumn("dbo.SoftwareSettings", "SaleRateFixing");
            DropColumn("dbo.SoftwareSettings", "ManualKarat");
            DropColumn("dbo.SoftwareSettings", "GoldRateType");
            DropColumn("dbo.SoftwareSettings", "WeightInGm");
            DropColumn("dbo.SoftwareSettings", "ToFixed");
            DropColumn("dbo.SoftwareSettings", "WeightFixed");
            DropColumn("dbo.SoftwareSettings", "DefualtGoldRateType");
            DropColumn("dbo.SoftwareSettings", "DefaulKarat");
            DropColumn("dbo.SoftwareSettings", "ReportPassword");
            DropColumn("dbo.SoftwareSettings", "JewelManagerType");
            DropColumn("dbo.SoftwareSettings", "TWWithStoneW");
            DropColumn("dbo.SoftwareSettings", "AbbreviationLength");
            DropColumn("dbo.SoftwareSettings", "Date");
            // The insert procedure now takes only settingDetail. It reads back the new key with
            // scope_identity(), which ignores identities generated by triggers. Each @@ROWCOUNT >
            // 0 check makes its SELECT return no row when the statement before it touched none.
            // The final SELECT returns Id so Entity Framework can set the key on the saved entity.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Insert",
                p => new
                    {
                        settingDetail = p.String(),
                    },
                body:
                    @"INSERT [dbo].[SoftwareSettings]([settingDetail])
                      VALUES (@settingDetail)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SoftwareSettings]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SoftwareSettings] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // The update procedure writes only settingDetail and matches the row by Id alone, with
            // no concurrency column in the WHERE clause.
            AlterStoredProcedure(
                "dbo.SoftwareSetting_Update",
                p => new
                    {
                        Id = p.Int(),
                        settingDetail = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[SoftwareSettings]
                      SET [settingDetail] = @settingDetail
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            // The non-nullable columns here (Date, the booleans and the decimals) need values for
            // rows that already exist. The decimals use precision 18 and scale 3, so they hold up
            // to 15 integer digits and 3 decimals, for example 123456.789.
            AddColumn("dbo.SoftwareSettings", "Date", c => c.DateTime(nullable: false));
            AddColumn("dbo.SoftwareSettings", "AbbreviationLength", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SoftwareSettings", "TWWithStoneW", c => c.Boolean(nullable: false));
            AddColumn("dbo.SoftwareSettings", "JewelManagerType", c => c.String());
            AddColumn("dbo.SoftwareSettings", "ReportPassword", c => c.Boolean(nullable: false));
            AddColumn("dbo.SoftwareSettings", "DefaulKarat", c => c.String());
            AddColumn("dbo.SoftwareSettings", "DefualtGoldRateType", c => c.String());
            AddColumn("dbo.SoftwareSettings", "WeightFixed", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SoftwareSettings", "ToFixed", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SoftwareSettings", "WeightInGm", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SoftwareSettings", "GoldRateType", c => c.String());
            AddColumn("dbo.SoftwareSettings", "ManualKarat", c => c.String());
            AddColumn("dbo.SoftwareSettings", "SaleRateFixing", c => c.String());
            AddColumn("dbo.SoftwareSettings", "Origin", c => c.String());
            // settingDetail is dropped after the old columns are back, so its contents are
            // discarded when rolling back.
            DropColumn("dbo.SoftwareSettings", "settingDetail");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
