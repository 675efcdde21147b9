/*
 * Defines an Entity Framework 6 code-based migration that builds fourteen tables for patterns,
 * lens specifications, users, invoices, lookup data and clients, and can remove them again. Up
 * issues one CreateTable per table. Each call chains a primary key, and four of them also add a
 * cascading foreign key plus an index on that key column. Down reverses this by dropping the four
 * constraints, then the four indexes, then every table. The other half of this partial class
 * implements IMigrationMetadata, which supplies the migration Id and the target model read from
 * resources.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Each anonymous-type property name in a CreateTable lambda becomes the column name, so
        /// renaming a property renames the column. c.Int(identity: true) has the database generate
        /// the key, and nullable: false maps to NOT NULL. A c.String() without maxLength is
        /// unbounded (nvarchar(max) on SQL Server), while maxLength caps it, for example at 50
        /// characters for Users.Username.
        /// </summary>
        public override void Up()
        {
            // Patterns holds only a name of up to 100 characters and a required timestamp.
            // PatternItems and Specifications both carry a PatternID, but this migration adds no
            // foreign key from either of them to this table, so the database does not check those
            // values.
            CreateTable(
                "dbo.Patterns",
                c => new
                    {
                        PatternID = c.Int(nullable: false, identity: true),
                        PatternName = c.String(maxLength: 100),
                        DateCreated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.PatternID);
            
            // Every lens value here, including the run Base3 to Base53, is a required double, so
            // every insert needs a value for each. SpecType is the only constrained reference and
            // must match an existing Types.TypeID. Deleting a type deletes its specifications, and
            // through the next cascade it also deletes their SpecificationsUsers rows. PatternID
            // and EmbossType are plain int columns with no constraint.
            CreateTable(
                "dbo.Specifications",
                c => new
                    {
                        SpecID = c.Int(nullable: false, identity: true),
                        PatternID = c.Int(nullable: false),
                        SpecType = c.Int(nullable: false),
                        EmbossType = c.Int(nullable: false),
                        OpticalDiameter = c.Double(nullable: false),
                        SteepK = c.Double(nullable: false),
                        FlatK = c.Double(nullable: false),
                        SteepAxis = c.Double(nullable: false),
                        FlatAxis = c.Double(nullable: false),
                        BCR = c.Double(nullable: false),
                        FZone = c.Double(nullable: false),
                        Rzone = c.Double(nullable: false),
                        Thickness = c.Double(nullable: false),
                        Taper = c.Double(nullable: false),
                        TotalDiameter = c.Double(nullable: false),
                        LeftMargin = c.Double(nullable: false),
                        RightMargin = c.Double(nullable: false),
                        UpMargin = c.Double(nullable: false),
                        RightRadius = c.Double(nullable: false),
                        LeftRadius = c.Double(nullable: false),
                        PrintLens = c.Double(nullable: false),
                        PrintDisc = c.Double(nullable: false),
                        Mark = c.Double(nullable: false),
                        EmbossRec = c.Double(nullable: false),
                        AutoFZone = c.Double(nullable: false),
                        LooseLens = c.Double(nullable: false),
                        Base3 = c.Double(nullable: false),
                        Base4 = c.Double(nullable: false),
                        Base5 = c.Double(nullable: false),
                        Base6 = c.Double(nullable: false),
                        Base7 = c.Double(nullable: false),
                        Base8 = c.Double(nullable: false),
                        Base9 = c.Double(nullable: false),
                        Base10 = c.Double(nullable: false),
                        Base11 = c.Double(nullable: false),
                        Base12 = c.Double(nullable: false),
                        Base13 = c.Double(nullable: false),
                        Base14 = c.Double(nullable: false),
                        Base15 = c.Double(nullable: false),
                        Base16 = c.Double(nullable: false),
                        Base17 = c.Double(nullable: false),
                        Base18 = c.Double(nullable: false),
                        Base19 = c.Double(nullable: false),
                        Base20 = c.Double(nullable: false),
                        Base21 = c.Double(nullable: false),
                        Base22 = c.Double(nullable: false),
                        Base23 = c.Double(nullable: false),
                        Base24 = c.Double(nullable: false),
                        Base25 = c.Double(nullable: false),
                        Base26 = c.Double(nullable: false),
                        Base27 = c.Double(nullable: false),
                        Base28 = c.Double(nullable: false),
                        Base29 = c.Double(nullable: false),
                        Base30 = c.Double(nullable: false),
                        Base31 = c.Double(nullable: false),
                        Base32 = c.Double(nullable: false),
                        Base33 = c.Double(nullable: false),
                        Base34 = c.Double(nullable: false),
                        Base35 = c.Double(nullable: false),
                        Base36 = c.Double(nullable: false),
                        Base37 = c.Double(nullable: false),
                        Base38 = c.Double(nullable: false),
                        Base39 = c.Double(nullable: false),
                        Base40 = c.Double(nullable: false),
                        Base41 = c.Double(nullable: false),
                        Base42 = c.Double(nullable: false),
                        Base43 = c.Double(nullable: false),
                        Base44 = c.Double(nullable: false),
                        Base45 = c.Double(nullable: false),
                        Base46 = c.Double(nullable: false),
                        Base47 = c.Double(nullable: false),
                        Base48 = c.Double(nullable: false),
                        Base49 = c.Double(nullable: false),
                        Base50 = c.Double(nullable: false),
                        Base51 = c.Double(nullable: false),
                        Base52 = c.Double(nullable: false),
                        Base53 = c.Double(nullable: false),
                        xCode = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.SpecID)
                .ForeignKey("dbo.Types", t => t.SpecType, cascadeDelete: true)
                .Index(t => t.SpecType);
            
            // Types is the principal side of Specifications.SpecType; its generated TypeID values
            // are the only ones SpecType may hold.
            CreateTable(
                "dbo.Types",
                c => new
                    {
                        TypeID = c.Int(nullable: false, identity: true),
                        SpecTypeName = c.String(),
                    })
                .PrimaryKey(t => t.TypeID);
            
            // Each row ties a price to one specification. Price is decimal(16,3): thirteen digits
            // before the point and three after, so 1234567890123.456 is the largest magnitude that
            // fits. UserId is a plain int with no constraint; only SpecID carries a cascading,
            // indexed foreign key.
            CreateTable(
                "dbo.SpecificationsUsers",
                c => new
                    {
                        SpecificationUserID = c.Int(nullable: false, identity: true),
                        SpecID = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                        Price = c.Decimal(nullable: false, precision: 16, scale: 3),
                        DateCreated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.SpecificationUserID)
                .ForeignKey("dbo.Specifications", t => t.SpecID, cascadeDelete: true)
                .Index(t => t.SpecID);
            
            // Every text column here except Amount is NOT NULL with a length cap. A new user
            // therefore needs Username, Password, Email and Address (up to 50 characters each) and
            // PhoneNo (up to 20). Amount is optional text, not a numeric type. Deleting a user
            // cascades to that user's invoices and, through them, to their invoice details.
            CreateTable(
                "dbo.Users",
                c => new
                    {
                        UserId = c.Int(nullable: false, identity: true),
                        Username = c.String(nullable: false, maxLength: 50),
                        RefCommission = c.Int(nullable: false),
                        Password = c.String(nullable: false, maxLength: 50),
                        Email = c.String(nullable: false, maxLength: 50),
                        PhoneNo = c.String(nullable: false, maxLength: 20),
                        Address = c.String(nullable: false, maxLength: 50),
                        PriceManagement = c.Boolean(nullable: false),
                        Amount = c.String(maxLength: 50),
                        DateCreated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.UserId);
            
            // InvoiceDetails repeats the lens fields of Specifications as strings rather than
            // doubles, so values are kept as text and any conversion happens outside the database.
            // Fields through BCR are required and the rest are optional. Caps are 20 for most
            // measurements, 50 for PrintLens, PrintDisc, Mark and EmbossRec, and 8 for AutoFZone.
            // LooseLens is a required boolean. LenSpecID is text, not a key, so it is not checked
            // against Specifications.SpecID.
            CreateTable(
                "dbo.InvoiceDetails",
                c => new
                    {
                        InvoiceDetailsID = c.Int(nullable: false, identity: true),
                        InvoiceID = c.Int(nullable: false),
                        PartID = c.String(nullable: false, maxLength: 50),
                        part = c.String(nullable: false, maxLength: 50),
                        Partprice = c.String(nullable: false, maxLength: 50),
                        LenSpecID = c.String(nullable: false, maxLength: 50),
                        OpticalDiameter = c.String(nullable: false, maxLength: 20),
                        SteepK = c.String(nullable: false, maxLength: 20),
                        FlatK = c.String(nullable: false, maxLength: 20),
                        SteepAxis = c.String(nullable: false, maxLength: 20),
                        FlatAxis = c.String(nullable: false, maxLength: 20),
                        BCR = c.String(nullable: false, maxLength: 20),
                        FZone = c.String(maxLength: 20),
                        TotalDiameter = c.String(maxLength: 20),
                        LeftMargin = c.String(maxLength: 20),
                        RightMargin = c.String(maxLength: 20),
                        UpMargin = c.String(maxLength: 20),
                        RightRadius = c.String(maxLength: 20),
                        LeftRadius = c.String(maxLength: 20),
                        PrintLens = c.String(maxLength: 50),
                        PrintDisc = c.String(maxLength: 50),
                        Mark = c.String(maxLength: 50),
                        EmbossRec = c.String(maxLength: 50),
                        AutoFZone = c.String(maxLength: 8),
                        LooseLens = c.Boolean(nullable: false),
                        Base3 = c.String(maxLength: 20),
                        Base4 = c.String(maxLength: 20),
                        Base5 = c.String(maxLength: 20),
                        Base6 = c.String(maxLength: 20),
                        Base7 = c.String(maxLength: 20),
                        Base8 = c.String(maxLength: 20),
                        Base9 = c.String(maxLength: 20),
                        Base10 = c.String(maxLength: 20),
                        Base11 = c.String(maxLength: 20),
                        Base12 = c.String(maxLength: 20),
                        Base13 = c.String(maxLength: 20),
                        Base14 = c.String(maxLength: 20),
                        Base15 = c.String(maxLength: 20),
                        Base16 = c.String(maxLength: 20),
                        Base17 = c.String(maxLength: 20),
                        Base18 = c.String(maxLength: 20),
                        Base19 = c.String(maxLength: 20),
                        Base20 = c.String(maxLength: 20),
                        Base21 = c.String(maxLength: 20),
                        Base22 = c.String(maxLength: 20),
                        Base23 = c.String(maxLength: 20),
                        Base24 = c.String(maxLength: 20),
                        Base25 = c.String(maxLength: 20),
                        Base26 = c.String(maxLength: 20),
                        Base27 = c.String(maxLength: 20),
                        Base28 = c.String(maxLength: 20),
                        Base29 = c.String(maxLength: 20),
                        Base30 = c.String(maxLength: 20),
                        Base31 = c.String(maxLength: 20),
                        Base32 = c.String(maxLength: 20),
                        Base33 = c.String(maxLength: 20),
                        Base34 = c.String(maxLength: 20),
                        Base35 = c.String(maxLength: 20),
                        Base36 = c.String(maxLength: 20),
                        Base37 = c.String(maxLength: 20),
                        Base38 = c.String(maxLength: 20),
                        Base39 = c.String(maxLength: 20),
                        Base40 = c.String(maxLength: 20),
                        Base41 = c.String(maxLength: 20),
                        Base42 = c.String(maxLength: 20),
                        Base43 = c.String(maxLength: 20),
                        Base44 = c.String(maxLength: 20),
                        Base45 = c.String(maxLength: 20),
                        Base46 = c.String(maxLength: 20),
                        Base47 = c.String(maxLength: 20),
                        Base48 = c.String(maxLength: 20),
                        Base49 = c.String(maxLength: 20),
                        Base50 = c.String(maxLength: 20),
                        Base51 = c.String(maxLength: 20),
                        Base52 = c.String(maxLength: 20),
                        Base53 = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.InvoiceDetailsID)
                .ForeignKey("dbo.Invoices", t => t.InvoiceID, cascadeDelete: true)
                .Index(t => t.InvoiceID);
            
            // Each invoice belongs to one user through a cascading, indexed UserId key. InvoiceNo,
            // branch, type and material are required text of up to 50 characters, while client is
            // optional. Branch, type and material are stored as text, not as keys into Branches,
            // Types or Materials.
            CreateTable(
                "dbo.Invoices",
                c => new
                    {
                        InvoiceID = c.Int(nullable: false, identity: true),
                        UserId = c.Int(nullable: false),
                        Status = c.Boolean(nullable: false),
                        InvoiceNo = c.String(nullable: false, maxLength: 50),
                        client = c.String(maxLength: 50),
                        branch = c.String(nullable: false, maxLength: 50),
                        type = c.String(nullable: false, maxLength: 50),
                        material = c.String(nullable: false, maxLength: 50),
                        express = c.Boolean(nullable: false),
                        DateCreated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.InvoiceID)
                .ForeignKey("dbo.Users", t => t.UserId, cascadeDelete: true)
                .Index(t => t.UserId);
            
            // Param1 through Param45 are required doubles, and Param46 alone may be NULL, so it is
            // the only parameter an insert can leave empty.
            CreateTable(
                "dbo.LensParameters",
                c => new
                    {
                        LensParameterID = c.Int(nullable: false, identity: true),
                        DateCreated = c.DateTime(nullable: false),
                        Param1 = c.Double(nullable: false),
                        Param2 = c.Double(nullable: false),
                        Param3 = c.Double(nullable: false),
                        Param4 = c.Double(nullable: false),
                        Param5 = c.Double(nullable: false),
                        Param6 = c.Double(nullable: false),
                        Param7 = c.Double(nullable: false),
                        Param8 = c.Double(nullable: false),
                        Param9 = c.Double(nullable: false),
                        Param10 = c.Double(nullable: false),
                        Param11 = c.Double(nullable: false),
                        Param12 = c.Double(nullable: false),
                        Param13 = c.Double(nullable: false),
                        Param14 = c.Double(nullable: false),
                        Param15 = c.Double(nullable: false),
                        Param16 = c.Double(nullable: false),
                        Param17 = c.Double(nullable: false),
                        Param18 = c.Double(nullable: false),
                        Param19 = c.Double(nullable: false),
                        Param20 = c.Double(nullable: false),
                        Param21 = c.Double(nullable: false),
                        Param22 = c.Double(nullable: false),
                        Param23 = c.Double(nullable: false),
                        Param24 = c.Double(nullable: false),
                        Param25 = c.Double(nullable: false),
                        Param26 = c.Double(nullable: false),
                        Param27 = c.Double(nullable: false),
                        Param28 = c.Double(nullable: false),
                        Param29 = c.Double(nullable: false),
                        Param30 = c.Double(nullable: false),
                        Param31 = c.Double(nullable: false),
                        Param32 = c.Double(nullable: false),
                        Param33 = c.Double(nullable: false),
                        Param34 = c.Double(nullable: false),
                        Param35 = c.Double(nullable: false),
                        Param36 = c.Double(nullable: false),
                        Param37 = c.Double(nullable: false),
                        Param38 = c.Double(nullable: false),
                        Param39 = c.Double(nullable: false),
                        Param40 = c.Double(nullable: false),
                        Param41 = c.Double(nullable: false),
                        Param42 = c.Double(nullable: false),
                        Param43 = c.Double(nullable: false),
                        Param44 = c.Double(nullable: false),
                        Param45 = c.Double(nullable: false),
                        Param46 = c.Double(),
                    })
                .PrimaryKey(t => t.LensParameterID);
            
            // PatternID here is neither constrained nor indexed, and ItemName is optional,
            // unbounded text.
            CreateTable(
                "dbo.PatternItems",
                c => new
                    {
                        PatternItemID = c.Int(nullable: false, identity: true),
                        PatternID = c.Int(nullable: false),
                        ItemName = c.String(),
                    })
                .PrimaryKey(t => t.PatternItemID);
            
            // ParentID is a nullable int with no foreign key or index, so any value, or none, is
            // accepted. IsActive is required.
            CreateTable(
                "dbo.Branches",
                c => new
                    {
                        BranchID = c.Int(nullable: false, identity: true),
                        BranchName = c.String(),
                        Address = c.String(),
                        IsActive = c.Boolean(nullable: false),
                        ParentID = c.Int(),
                    })
                .PrimaryKey(t => t.BranchID);
            
            // Both MaterialName and Code are optional and capped at 50 characters; nothing makes
            // Code unique, so duplicate codes are accepted.
            CreateTable(
                "dbo.Materials",
                c => new
                    {
                        MaterialID = c.Int(nullable: false, identity: true),
                        MaterialName = c.String(maxLength: 50),
                        Code = c.String(maxLength: 50),
                        DateCreated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.MaterialID);
            
            // Price uses the same decimal(16,3) type as SpecificationsUsers.Price, so values
            // copied between them keep all three decimal places. DateCreated is nullable here,
            // unlike most tables, and PartCode is optional text of up to 20 characters with no
            // unique constraint.
            CreateTable(
                "dbo.PartPrices",
                c => new
                    {
                        PartPriceID = c.Int(nullable: false, identity: true),
                        PartCode = c.String(maxLength: 20),
                        PartName = c.String(),
                        Price = c.Decimal(nullable: false, precision: 16, scale: 3),
                        DateCreated = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.PartPriceID);
            
            // Specifications.EmbossType is an int column but is not linked to EmbossTypeID by any
            // constraint in this migration.
            CreateTable(
                "dbo.EmbossTypes",
                c => new
                    {
                        EmbossTypeID = c.Int(nullable: false, identity: true),
                        EmbossTypeName = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.EmbossTypeID);
            
            // Apart from the key, the required IsActive flag and a nullable DateCreated, every
            // column is optional, unbounded text. Invoices.client is a 50-character string, not a
            // reference to ClientID.
            CreateTable(
                "dbo.Clients",
                c => new
                    {
                        ClientID = c.Int(nullable: false, identity: true),
                        ClientName = c.String(),
                        ContactPerson = c.String(),
                        Email = c.String(),
                        PhoneNo = c.String(),
                        Address = c.String(),
                        City = c.String(),
                        Country = c.String(),
                        IsActive = c.Boolean(nullable: false),
                        Notes = c.String(),
                        DateCreated = c.DateTime(),
                    })
                .PrimaryKey(t => t.ClientID);
            
        }
        
        /// <summary>
        /// Down must undo Up completely so the migrator can roll the database back past this
        /// migration. The foreign keys go first, because SQL Server refuses to drop a table that
        /// another table's constraint still references. Once all four are gone, no table depends on
        /// another, and the DropTable calls below can run in any order.
        /// </summary>
        public override void Down()
        {
            // DropForeignKey derives the constraint name from its dependent table, column and
            // principal table by the same convention ForeignKey used in Up, for example
            // FK_dbo.InvoiceDetails_dbo.Invoices_InvoiceID. Changing a column in Up without
            // changing it here would target a name that does not exist.
            DropForeignKey("dbo.InvoiceDetails", "InvoiceID", "dbo.Invoices");
            DropForeignKey("dbo.Invoices", "UserId", "dbo.Users");
            DropForeignKey("dbo.Specifications", "SpecType", "dbo.Types");
            DropForeignKey("dbo.SpecificationsUsers", "SpecID", "dbo.Specifications");
            // DropIndex likewise derives names such as IX_UserId from the column list, removing
            // the index Up put on each foreign key column.
            DropIndex("dbo.Invoices", new[] { "UserId" });
            DropIndex("dbo.InvoiceDetails", new[] { "InvoiceID" });
            DropIndex("dbo.SpecificationsUsers", new[] { "SpecID" });
            DropIndex("dbo.Specifications", new[] { "SpecType" });
            // With no constraints left, the tables are dropped in exact reverse of the order Up
            // created them.
            DropTable("dbo.Clients");
            DropTable("dbo.EmbossTypes");
            DropTable("dbo.PartPrices");
            DropTable("dbo.Materials");
            DropTable("dbo.Branches");
            DropTable("dbo.PatternItems");
            DropTable("dbo.LensParameters");
            // Invoices can go before InvoiceDetails, which referenced it, only because that
            // foreign key was dropped above; moving these drops ahead of the DropForeignKey calls
            // would fail.
            DropTable("dbo.Invoices");
            DropTable("dbo.InvoiceDetails");
            DropTable("dbo.Users");
            DropTable("dbo.SpecificationsUsers");
            // Types is dropped before Specifications, which referenced it, relying in the same way
            // on the earlier DropForeignKey on SpecType.
            DropTable("dbo.Types");
            DropTable("dbo.Specifications");
            DropTable("dbo.Patterns");
        }
    }
}
