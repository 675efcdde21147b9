/*
 * Adds tables for asset information types, compensation setups and departure asset details, links
 * existing departure asset clearances to an information type, and gives users an IP address
 * column. Up creates the tables, adds the columns, fills in the new link and only then indexes and
 * constrains it. Down undoes these steps in reverse, so constraints are removed before the columns
 * and tables they depend on.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// The order of steps matters: the foreign key at the end can only be added once every
        /// existing clearance row points at a real master row.
        /// </summary>
        public override void Up()
        {
            CreateTable(
                "dbo.AssetInfoTypeMasters",
                c => new
                    {
                        InfoID = c.Int(nullable: false, identity: true),
                        InfoDescription = c.String(nullable: false),
                        IsActive = c.String(),
                        Created = c.DateTime(nullable: false),
                        CreatedBy = c.String(),
                        ModifiedBy = c.String(),
                    })
                .PrimaryKey(t => t.InfoID);
            
            // Tenure, amount and salary month ranges are all decimal(18,3), so they hold up to
            // three decimal places, e.g. a tenure of 12.5 is stored as 12.500.
            CreateTable(
                "dbo.CompensationSetupMasters",
                c => new
                    {
                        CompenstationID = c.Int(nullable: false, identity: true),
                        PackageID = c.Int(nullable: false),
                        TypeID = c.Int(nullable: false),
                        FromTenure = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ToTenure = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AmountType = c.String(nullable: false),
                        BasicType = c.String(nullable: false),
                        FromAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ToAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FromSalaryMonths = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ToSalaryMonths = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ComputationMethod = c.String(nullable: false),
                        SalaryMonths = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Description = c.String(),
                        Created = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false),
                        ModifiedBy = c.String(),
                    })
                .PrimaryKey(t => t.CompenstationID);
            
            CreateTable(
                "dbo.DepartureAssetInfoes",
                c => new
                    {
                        ClearanceRemarksID = c.Int(nullable: false, identity: true),
                        DepartureRequestID = c.Int(nullable: false),
                        InfoID = c.Int(nullable: false),
                        AssetInfo = c.String(),
                        Created = c.DateTime(nullable: false),
                        CreatedBy = c.DateTime(),
                        Modified = c.DateTime(),
                        ModifiedBy = c.DateTime(),
                    })
                .PrimaryKey(t => t.ClearanceRemarksID);
            
            // The column is non-nullable and the table may already have rows, so those rows need a
            // valid master reference before the foreign key below is created.
            AddColumn("dbo.DepartureAssetClearances", "InfoID", c => c.Int(nullable: false));
            AddColumn("dbo.Users", "IpAddress", c => c.String());
            // A single 'Unspecified' type is inserted only when clearances exist, so an empty
            // database gets no seed row. Because the master table was just created empty, this row
            // gets the lowest InfoID.
            Sql("IF EXISTS (SELECT 1 FROM dbo.DepartureAssetClearances) INSERT INTO dbo.AssetInfoTypeMasters (InfoDescription, Created) VALUES ('Unspecified', GETDATE())");
            // Points every existing clearance at that lowest InfoID. With no clearances, no rows
            // are updated, so the subquery's NULL is never written.
            Sql("UPDATE dbo.DepartureAssetClearances SET InfoID = (SELECT MIN(InfoID) FROM dbo.AssetInfoTypeMasters)");
            CreateIndex("dbo.DepartureAssetClearances", "InfoID");
            // With cascade delete, removing a master row also deletes every clearance that
            // references it.
            AddForeignKey("dbo.DepartureAssetClearances", "InfoID", "dbo.AssetInfoTypeMasters", "InfoID", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // The foreign key and index are removed first because the InfoID column cannot be
            // dropped while they depend on it. AssetInfoTypeMasters is dropped last for the same
            // reason, and the seeded row goes with it.
            DropForeignKey("dbo.DepartureAssetClearances", "InfoID", "dbo.AssetInfoTypeMasters");
            DropIndex("dbo.DepartureAssetClearances", new[] { "InfoID" });
            DropColumn("dbo.Users", "IpAddress");
            DropColumn("dbo.DepartureAssetClearances", "InfoID");
            DropTable("dbo.DepartureAssetInfoes");
            DropTable("dbo.CompensationSetupMasters");
            DropTable("dbo.AssetInfoTypeMasters");
        }
    }
}
