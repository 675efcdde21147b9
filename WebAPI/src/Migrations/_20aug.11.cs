/*
 * Entity Framework code-first migration that creates five tables in the dbo schema in Up and drops
 * the same five in Down. The migrations runner calls Up when it applies the migration and Down
 * when it reverts it. Each table gets an identity primary key, and no foreign keys or indexes are
 * declared. So AlertAssets.AlertId and the MunicipalityID columns are plain columns that the
 * database does not tie to any other table.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Each CreateTable call builds its columns from an anonymous type of column builders.
        /// Columns that do not pass nullable: false allow NULL, and string lengths come from
        /// maxLength.
        /// </summary>
        public override void Up()
        {
            // The key here is a 64-bit identity, unlike the int keys of the other tables. AlertId
            // is a nullable long with no constraint, so any value or NULL is accepted.
            CreateTable(
                "dbo.AlertAssets",
                c => new
                    {
                        AlertAssetId = c.Long(nullable: false, identity: true),
                        AlertId = c.Long(),
                        Type = c.String(maxLength: 200),
                        AssetUrl = c.String(maxLength: 200),
                    })
                .PrimaryKey(t => t.AlertAssetId);
            
            CreateTable(
                "dbo.CallCategories",
                c => new
                    {
                        CallCategoryID = c.Int(nullable: false, identity: true),
                        CallCategoryName = c.String(maxLength: 100),
                        LastModifiedOn = c.DateTime(),
                        IsDeleted = c.Boolean(),
                        CreatedBy = c.String(maxLength: 100),
                        ModifiedBy = c.String(maxLength: 100),
                        CreatedOn = c.DateTime(),
                        MunicipalityID = c.Int(),
                    })
                .PrimaryKey(t => t.CallCategoryID);
            
            // MunicipalityID is required in this table, while CallCategories and CrimeCategories
            // leave it nullable. Inserts here must supply a value.
            CreateTable(
                "dbo.Configurations",
                c => new
                    {
                        ConfigID = c.Int(nullable: false, identity: true),
                        ConfigKey = c.String(maxLength: 100),
                        ConfigValue = c.String(maxLength: 500),
                        MunicipalityID = c.Int(nullable: false),
                        CreatedBy = c.String(maxLength: 100),
                        ModifiedBy = c.String(maxLength: 100),
                        CreatedOn = c.DateTime(),
                        LastModifiedOn = c.DateTime(),
                        IsActive = c.Boolean(),
                        IsDeleted = c.Boolean(),
                    })
                .PrimaryKey(t => t.ConfigID);
            
            // Value allows at most five characters, so longer values fail on insert or update.
            CreateTable(
                "dbo.CrimeCategories",
                c => new
                    {
                        CrimeCategoryID = c.Int(nullable: false, identity: true),
                        CrimeCategoryName = c.String(maxLength: 100),
                        LastModifiedOn = c.DateTime(),
                        IsDeleted = c.Boolean(),
                        CreatedBy = c.String(maxLength: 100),
                        ModifiedBy = c.String(maxLength: 100),
                        CreatedOn = c.DateTime(),
                        Value = c.String(maxLength: 5),
                        MunicipalityID = c.Int(),
                    })
                .PrimaryKey(t => t.CrimeCategoryID);
            
            // Decimal(precision 18, scale 3) holds at most 15 digits before the point and exactly
            // three after it. For example, 45.123 fits but a fourth decimal place is not kept.
            // Latitude and Longitude are required, while the center and bound coordinates are
            // nullable.
            CreateTable(
                "dbo.Municipalities",
                c => new
                    {
                        MunicipalityID = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50),
                        Code = c.String(maxLength: 5),
                        Description = c.String(maxLength: 500),
                        Latitude = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Longitude = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CenterLatitude = c.Decimal(precision: 18, scale: 3),
                        CenterLongitude = c.Decimal(precision: 18, scale: 3),
                        NEBoundLati = c.Decimal(precision: 18, scale: 3),
                        NEBoundLong = c.Decimal(precision: 18, scale: 3),
                        SWBoundLati = c.Decimal(precision: 18, scale: 3),
                        SWBoundLong = c.Decimal(precision: 18, scale: 3),
                        CreatedBy = c.String(maxLength: 100),
                        ModifiedBy = c.String(maxLength: 100),
                        CreatedOn = c.DateTime(),
                        LastModifiedOn = c.DateTime(),
                        IsDeleted = c.Boolean(),
                        Icon = c.String(maxLength: 100),
                        IconActual = c.String(maxLength: 100),
                        IsActive = c.Boolean(),
                        LRN = c.String(maxLength: 100),
                        TotalIncidents = c.Int(),
                        TotalUnits = c.Int(),
                        RegistrationCount = c.Int(),
                    })
                .PrimaryKey(t => t.MunicipalityID);
            
        }
        
        /// <summary>
        /// Down undoes Up by dropping the tables in reverse creation order. All rows in these
        /// tables are lost. No foreign keys are declared, so the order is not forced by
        /// constraints.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.Municipalities");
            DropTable("dbo.CrimeCategories");
            DropTable("dbo.Configurations");
            DropTable("dbo.CallCategories");
            DropTable("dbo.AlertAssets");
        }
    }
}
