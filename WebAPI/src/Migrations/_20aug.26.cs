/*
 * Defines the schema step that Entity Framework 6 code-first migrations apply to create four
 * tables, each keyed by an auto-incrementing integer Id, and the matching step that removes them.
 * The migrator calls Up when moving the database forward past this migration and Down when rolling
 * back before it. The other half of the partial class supplies the migration Id and the model
 * snapshot that the migrator records in its history table. Up and Down must stay mirrored: a table
 * added to one needs the opposite operation in the other, or a rollback leaves a table behind or
 * fails on a missing one.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Creates the four tables one after another. None of them references another through a
        /// foreign key, so the order here matters only for keeping Down its reverse. Every decimal
        /// column uses precision 18 and scale 3. That allows up to 15 digits before the point and 3
        /// after, so SQL Server stores a value such as 12.3456 as 12.346.
        /// </summary>
        public override void Up()
        {
            // Apart from Id, every column here is nullable, since none passes nullable: false.
            // Apart from Id, only ExtraCol1 is an int and AO is the only date. String columns
            // given no maximum length map to nvarchar(max) on SQL Server, so they cannot serve as
            // index key columns.
            CreateTable(
                "dbo.tblAmounts",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        AmountId = c.String(),
                        Name = c.String(),
                        OptionA = c.String(),
                        OptionB = c.String(),
                        OptionC = c.String(),
                        A = c.Decimal(precision: 18, scale: 3),
                        B = c.String(),
                        C = c.String(),
                        D = c.Decimal(precision: 18, scale: 3),
                        E = c.Decimal(precision: 18, scale: 3),
                        F = c.Decimal(precision: 18, scale: 3),
                        G = c.Decimal(precision: 18, scale: 3),
                        H = c.Decimal(precision: 18, scale: 3),
                        I = c.Decimal(precision: 18, scale: 3),
                        J = c.String(),
                        K = c.Decimal(precision: 18, scale: 3),
                        L = c.Decimal(precision: 18, scale: 3),
                        M = c.Decimal(precision: 18, scale: 3),
                        N = c.Decimal(precision: 18, scale: 3),
                        O = c.Decimal(precision: 18, scale: 3),
                        P = c.Decimal(precision: 18, scale: 3),
                        Q = c.Decimal(precision: 18, scale: 3),
                        R = c.Decimal(precision: 18, scale: 3),
                        S = c.Decimal(precision: 18, scale: 3),
                        T = c.Decimal(precision: 18, scale: 3),
                        U = c.Decimal(precision: 18, scale: 3),
                        V = c.Decimal(precision: 18, scale: 3),
                        W = c.Decimal(precision: 18, scale: 3),
                        X = c.Decimal(precision: 18, scale: 3),
                        Y = c.Decimal(precision: 18, scale: 3),
                        Z = c.Decimal(precision: 18, scale: 3),
                        AA = c.Decimal(precision: 18, scale: 3),
                        AB = c.Decimal(precision: 18, scale: 3),
                        AC = c.Decimal(precision: 18, scale: 3),
                        AD = c.Decimal(precision: 18, scale: 3),
                        AE = c.Decimal(precision: 18, scale: 3),
                        AF = c.Decimal(precision: 18, scale: 3),
                        AG = c.Decimal(precision: 18, scale: 3),
                        AH = c.Decimal(precision: 18, scale: 3),
                        AI = c.String(),
                        AJ = c.String(),
                        AK = c.String(),
                        AL = c.Decimal(precision: 18, scale: 3),
                        AM = c.String(),
                        AN = c.String(),
                        AO = c.DateTime(),
                        ExtraCol1 = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Unlike the other tables, every column here is required, so an insert must supply
            // CDRAccountId, Amount, UserId and Date. CDRAccountId and UserId are plain integer
            // columns with no foreign key declared, so the database does not check that any
            // referenced row exists.
            CreateTable(
                "dbo.tblCDRCharges",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CDRAccountId = c.Int(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UserId = c.Int(nullable: false),
                        Date = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each call charge is a decimal, while its paired per-minute field is a string, so the
            // database keeps those per-minute values as free text with no numeric check. The
            // bookkeeping columns divide into required ones (CompanyId, Status, IsDeleted,
            // Inactive, CreatedOn, CreatedBy, DeletedOn, DeletedBy) and nullable ones (ModifiedOn,
            // ModifiedBy). As a result, every insert must carry DeletedOn and DeletedBy values.
            CreateTable(
                "dbo.tblVendorProducts",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        VendorProductId = c.String(),
                        ServiceProvider = c.String(),
                        Week_OffDtOne = c.String(),
                        Week_OffDtTwo = c.String(),
                        CallChargesLocal = c.Decimal(precision: 18, scale: 3),
                        CallPerMinLocal = c.String(),
                        CallChargesLocalSlab1 = c.Decimal(precision: 18, scale: 3),
                        CallPerMinLocalSlab1 = c.String(),
                        CallChargesLocalSlab2 = c.Decimal(precision: 18, scale: 3),
                        CallPerMinLocalSlab2 = c.String(),
                        CallChargesLocalSlab3 = c.Decimal(precision: 18, scale: 3),
                        CallPerMinLocalSlab3 = c.String(),
                        CallChargesNational = c.Decimal(precision: 18, scale: 3),
                        CallPerMinNational = c.String(),
                        ROChargesVendor = c.Decimal(precision: 18, scale: 3),
                        ROPerMinVendor = c.String(),
                        ROChargesNational = c.Decimal(precision: 18, scale: 3),
                        ROPerMinNational = c.String(),
                        BroadBand50Mbps = c.Decimal(precision: 18, scale: 3),
                        BroadBand30Mbps = c.Decimal(precision: 18, scale: 3),
                        BroadBand25Mbps = c.Decimal(precision: 18, scale: 3),
                        BroadBand20Mbps = c.Decimal(precision: 18, scale: 3),
                        BroadBand10Mbps = c.Decimal(precision: 18, scale: 3),
                        BroadBand5Mbps = c.Decimal(precision: 18, scale: 3),
                        SMSCharges = c.Decimal(precision: 18, scale: 3),
                        CompanyId = c.Int(nullable: false),
                        CompanyName = c.String(),
                        Status = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        Inactive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Int(nullable: false),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.Int(),
                        DeletedOn = c.DateTime(nullable: false),
                        DeletedBy = c.Int(nullable: false),
                        ExtraCol1 = c.Int(),
                        ExtraCol2 = c.Int(),
                        ExtraCol3 = c.Decimal(precision: 18, scale: 3),
                        ExtraCol4 = c.Decimal(precision: 18, scale: 3),
                        ExtraCol5 = c.Decimal(precision: 18, scale: 3),
                        ExtraCol6 = c.Decimal(precision: 18, scale: 3),
                        ExtraCol7 = c.String(),
                        ExtraCol8 = c.String(),
                        ExtraCol9 = c.DateTime(),
                        ExtraCol10 = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Uses the same required and nullable bookkeeping columns as tblVendorProducts but
            // keeps a single ExtraCol1. CountryID is a nullable int with no foreign key, and the
            // contact fields are unbounded strings.
            CreateTable(
                "dbo.tblVendors",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        VendorId = c.String(),
                        Code = c.String(),
                        Name = c.String(),
                        BusinessPhone = c.String(),
                        HomePhone = c.String(),
                        MobilePhone = c.String(),
                        Fax = c.String(),
                        Email = c.String(),
                        Website = c.String(),
                        Address = c.String(),
                        RegCode = c.String(),
                        CountryID = c.Int(),
                        CompanyId = c.Int(nullable: false),
                        CompanyName = c.String(),
                        Status = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        Inactive = c.Boolean(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Int(nullable: false),
                        ModifiedOn = c.DateTime(),
                        ModifiedBy = c.Int(),
                        DeletedOn = c.DateTime(nullable: false),
                        DeletedBy = c.Int(nullable: false),
                        ExtraCol1 = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Reverts Up by dropping each table it created, which also discards every row those tables
        /// hold. The migrator runs this when the requested target migration is earlier than this
        /// one.
        /// </summary>
        public override void Down()
        {
            // Drops run in the reverse of creation order. With no foreign keys between these
            // tables either order would succeed, but the mirrored order keeps Down aligned with
            // Up.
            DropTable("dbo.tblVendors");
            DropTable("dbo.tblVendorProducts");
            DropTable("dbo.tblCDRCharges");
            DropTable("dbo.tblAmounts");
        }
    }
}
