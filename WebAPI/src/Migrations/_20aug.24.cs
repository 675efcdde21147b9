/*
 * Entity Framework migration that adds three linked tables and changes columns on two existing
 * tables. Up creates SuperMasterDynamicHeaders first, because the other two new tables hold
 * foreign keys to it. It then makes columns on SuperMasterOrgMaster and ApprovedMarketMonitor
 * nullable, and moves most of those decimals to three decimal places. Down runs the same steps in
 * reverse: it removes the foreign keys and indexes, restores the non-nullable two-decimal columns,
 * and drops each child table before its parent.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Applies the schema change. The CreateTable calls must keep this order, since each
        /// foreign key needs its target table to exist already.
        /// </summary>
        public override void Up()
        {
            // Parent table for both other new tables; FieldName_ID is an identity key, so the
            // database assigns it. Heading, COLUMN_NAME and SKIP_PERCENTAGE_CALC are the only
            // nullable columns. The amounts are all required, with precision 18, which leaves 15
            // digits before the point at scale 3. OtherNickel_1 alone uses scale 2.
            CreateTable(
                "dbo.SuperMasterDynamicHeaders",
                c => new
                    {
                        FieldName_ID = c.Int(nullable: false, identity: true),
                        Heading = c.String(),
                        COLUMN_NAME = c.String(),
                        MAX_QUAN = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LOW_QUAN = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ALMETAL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ALNIKEL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SSMETAL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SSNIKEL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CU_RECOVERY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NI_RECOVERY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SKIP_PERCENTAGE_CALC = c.Boolean(),
                        OtherMetal_1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OtherNickel_1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        OtherMetal_2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OtherNickel_2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RouterMetal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RouterNickel = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.FieldName_ID);
            
            // Holds percentage values per header row, and every percentage column is nullable.
            // With cascade delete on, deleting a SuperMasterDynamicHeaders row also deletes every
            // row here that points to it. The index on FieldName_ID supports lookups by header.
            CreateTable(
                "dbo.RouterBoardMasterDynamic",
                c => new
                    {
                        Router_Id = c.Int(nullable: false, identity: true),
                        FieldName_ID = c.Int(nullable: false),
                        MetalPercentage = c.Decimal(precision: 18, scale: 3),
                        NickelPercentage = c.Decimal(precision: 18, scale: 3),
                        STEEL_P_PERCENT = c.Decimal(precision: 18, scale: 3),
                        QUARTZ_PERCENT = c.Decimal(precision: 18, scale: 3),
                        CAST_IN_LUGS = c.Decimal(precision: 18, scale: 3),
                        FE_BALL_LEAD = c.Decimal(precision: 18, scale: 3),
                        SOLDER_PASTE_PERC = c.Decimal(precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.Router_Id)
                .ForeignKey("dbo.SuperMasterDynamicHeaders", t => t.FieldName_ID, cascadeDelete: true)
                .Index(t => t.FieldName_ID);
            
            // Joins a header row to a SuperMasterOrgMaster row through DiffOrgID, with an optional
            // OrgValue and CustomerPercentage. Both foreign keys cascade, so deleting either the
            // header or the organisation row removes the matching rows here. Up does not create
            // SuperMasterOrgMaster, so it must already exist when this runs.
            CreateTable(
                "dbo.DifferentOrgMaster",
                c => new
                    {
                        Diff_ID = c.Int(nullable: false, identity: true),
                        DiffOrgID = c.Int(nullable: false),
                        FieldName_ID = c.Int(nullable: false),
                        OrgValue = c.Decimal(precision: 18, scale: 3),
                        CustomerPercentage = c.Decimal(precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.Diff_ID)
                .ForeignKey("dbo.SuperMasterDynamicHeaders", t => t.FieldName_ID, cascadeDelete: true)
                .ForeignKey("dbo.SuperMasterOrgMaster", t => t.DiffOrgID, cascadeDelete: true)
                .Index(t => t.DiffOrgID)
                .Index(t => t.FieldName_ID);
            
            // CostUpdateApprovalId becomes nullable, so an organisation row can be saved without
            // an approval id.
            AlterColumn("dbo.SuperMasterOrgMaster", "CostUpdateApprovalId", c => c.Int());
            // ApprovalDateTime becomes nullable, so a row can be stored before it has an approval
            // time.
            AlterColumn("dbo.ApprovedMarketMonitor", "ApprovalDateTime", c => c.DateTime());
            // These ApprovedMarketMonitor decimals become nullable and go from scale 2, as set
            // again in Down, to scale 3. With precision fixed at 18, the room before the point
            // drops from 16 digits to 15, so a value with 16 integer digits no longer fits.
            AlterColumn("dbo.ApprovedMarketMonitor", "DealPercentage", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentage", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentage", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "CostualExpense", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "HistoricalExpPercentage", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalHistoricalExpense", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalOtherExpense", c => c.Decimal(precision: 18, scale: 3));
            // AccountManagerPercent keeps scale 2; only its nullability changes.
            AlterColumn("dbo.ApprovedMarketMonitor", "AccountManagerPercent", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentHDY", c => c.Decimal(precision: 18, scale: 3));
            // Like AccountManagerPercent, NickelPercentHDY stays at scale 2 and only becomes
            // nullable.
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentHDY", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentHDYorg", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentHDYOrg", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "ScrapPercentage", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalDollar", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalNickel", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalPercentHDY", c => c.Decimal(precision: 18, scale: 3));
            // The Router columns get the same type as the percentage columns of
            // RouterBoardMasterDynamic: nullable, precision 18, scale 3.
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterSteelP", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterQuartz", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterCastLugs", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterFeBall", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterSolderPaste", c => c.Decimal(precision: 18, scale: 3));
        }
        
        /// <summary>
        /// Reverts Up, and expects Up to have run in full, since it drops keys, indexes and tables
        /// that only Up creates.
        /// </summary>
        public override void Down()
        {
            // The foreign keys go first, so that the tables they join can be dropped at the end
            // without constraint errors.
            DropForeignKey("dbo.DifferentOrgMaster", "DiffOrgID", "dbo.SuperMasterOrgMaster");
            DropForeignKey("dbo.DifferentOrgMaster", "FieldName_ID", "dbo.SuperMasterDynamicHeaders");
            DropForeignKey("dbo.RouterBoardMasterDynamic", "FieldName_ID", "dbo.SuperMasterDynamicHeaders");
            // Removes the indexes that Up placed on the foreign key columns.
            DropIndex("dbo.DifferentOrgMaster", new[] { "FieldName_ID" });
            DropIndex("dbo.DifferentOrgMaster", new[] { "DiffOrgID" });
            DropIndex("dbo.RouterBoardMasterDynamic", new[] { "FieldName_ID" });
            // Restores the required scale 2 decimals. The alter fails if any row holds null in one
            // of these columns. Values with a third decimal keep only two, so 12.345 can no longer
            // be stored exactly.
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterSolderPaste", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterFeBall", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterCastLugs", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterQuartz", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "RouterSteelP", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalPercentHDY", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalNickel", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalDollar", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "ScrapPercentage", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentHDYOrg", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentHDYorg", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentHDY", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentHDY", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // AccountManagerPercent and NickelPercentHDY were already scale 2, so for them only
            // the NOT NULL rule comes back.
            AlterColumn("dbo.ApprovedMarketMonitor", "AccountManagerPercent", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalOtherExpense", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "TotalHistoricalExpense", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "HistoricalExpPercentage", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "CostualExpense", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "NickelPercentage", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "MetalPercentage", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.ApprovedMarketMonitor", "DealPercentage", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Putting back NOT NULL fails if any ApprovedMarketMonitor row has no
            // ApprovalDateTime.
            AlterColumn("dbo.ApprovedMarketMonitor", "ApprovalDateTime", c => c.DateTime(nullable: false));
            // The same applies to null CostUpdateApprovalId values. SuperMasterOrgMaster itself
            // stays, since Up only altered it.
            AlterColumn("dbo.SuperMasterOrgMaster", "CostUpdateApprovalId", c => c.Int(nullable: false));
            // DifferentOrgMaster and RouterBoardMasterDynamic are dropped before
            // SuperMasterDynamicHeaders, the table they referenced.
            DropTable("dbo.DifferentOrgMaster");
            DropTable("dbo.RouterBoardMasterDynamic");
            DropTable("dbo.SuperMasterDynamicHeaders");
        }
    }
}
