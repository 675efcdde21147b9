/*
 * Applies one Entity Framework 6 schema step: Up adds two tables, DisputeLog and
 * DisputeSettlement, and redefines columns of the existing dbo.DisputeRaise table, while Down
 * restores those column definitions and then drops both new tables. Entity Framework runs Up when
 * migrating forward past this step and Down when rolling back below it, so the two methods must
 * stay exact mirrors of each other.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Only the CreateTable and string-column changes alter the schema here; the other
        /// AlterColumn calls restate a definition that Down also uses, so they leave those columns
        /// as they are.
        /// </summary>
        public override void Up()
        {
            // Id is an identity key, so the database assigns it and inserts must not supply one.
            // String columns with no maxLength become unlimited-length nullable text. CreatedDate
            // has no nullable argument, so it is nullable. Every int and decimal marked nullable:
            // false is required. The decimals use precision 18, scale 3, which allows 15 digits
            // before the point and 3 after: on SQL Server, 12.3456 is stored as 12.346.
            CreateTable(
                "dbo.DisputeLog",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        AWBNo = c.String(),
                        AWBStatus = c.String(),
                        AWBType = c.String(),
                        CreatedDate = c.DateTime(),
                        ActualWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ChargesWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Remarks = c.String(maxLength: 200),
                        CreatedBy = c.String(),
                        CustomerId = c.Int(nullable: false),
                        ContactNo = c.String(maxLength: 15),
                        ImageUrl = c.String(),
                        ReasonId = c.Int(nullable: false),
                        AirlineId = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                        Origin = c.String(),
                        Destination = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // DisputeId, CustomerId and AirlineId are plain required ints. No foreign key or index
            // is declared, so the database does not check that they point to existing rows. The
            // money and weight columns share the same 18,3 decimal shape as DisputeLog.
            CreateTable(
                "dbo.DisputeSettlement",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DisputeId = c.Int(nullable: false),
                        CustomerId = c.Int(nullable: false),
                        AWBNo = c.String(),
                        AirlineId = c.Int(nullable: false),
                        AirlineName = c.String(),
                        Awb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Origin = c.String(),
                        Destination = c.String(),
                        ChargesWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ActualWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Commodity = c.String(),
                        WeightDiff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Rate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Freight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Currency = c.String(),
                        Lic = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Status = c.String(),
                        Remarks = c.String(),
                        CreatedBy = c.String(),
                        FuelCharge = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SecurityCharge = c.Decimal(nullable: false, precision: 18, scale: 3),
                        XrayCharge = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OtherCharges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Tax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreditBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreatedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The Reason and Comment columns stay required ints, while the string columns from
            // AWBStatus to Remarks lose their length caps further down.
            AlterColumn("dbo.DisputeRaise", "Reason", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "DisputePercentage", c => c.String());
            AlterColumn("dbo.DisputeRaise", "AWBStatus", c => c.String());
            AlterColumn("dbo.DisputeRaise", "CreatedDate", c => c.String());
            // Lic and Awb get the same 18,3 decimal definition that Down gives them.
            AlterColumn("dbo.DisputeRaise", "Lic", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "Awb", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "AWBType", c => c.String());
            AlterColumn("dbo.DisputeRaise", "Comment", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "WeightDiff", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // ChargesWeight and ActualWeight stay whole-number ints on DisputeRaise, unlike the
            // 18,3 decimal weight columns in the two new tables.
            AlterColumn("dbo.DisputeRaise", "ChargesWeight", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "ActualWeight", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "CreditBalance", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "DueBalance", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "AirlineSCC", c => c.Int(nullable: false));
            // With no maxLength, the two image-URL columns and Remarks become unlimited-length
            // text. Down caps them again at 15, 15 and 200 characters.
            AlterColumn("dbo.DisputeRaise", "AirlineRevImgUrl", c => c.String());
            AlterColumn("dbo.DisputeRaise", "CustomerRevImgUrl", c => c.String());
            AlterColumn("dbo.DisputeRaise", "Remarks", c => c.String());
        }
        
        /// <summary>
        /// Reverses Up in the opposite order: it first restores the DisputeRaise columns, then
        /// drops the tables. DisputeSettlement is dropped before DisputeLog, the reverse of their
        /// creation order.
        /// </summary>
        public override void Down()
        {
            // Re-imposing length caps needs every stored value to fit the cap. On SQL Server, a
            // longer value makes the ALTER fail instead of being truncated.
            AlterColumn("dbo.DisputeRaise", "Remarks", c => c.String(maxLength: 200));
            AlterColumn("dbo.DisputeRaise", "CustomerRevImgUrl", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "AirlineRevImgUrl", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "AirlineSCC", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "DueBalance", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "CreditBalance", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "ActualWeight", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "ChargesWeight", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "WeightDiff", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "Comment", c => c.Int(nullable: false));
            AlterColumn("dbo.DisputeRaise", "AWBType", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "Awb", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.DisputeRaise", "Lic", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // CreatedDate stays a string here, capped at 15 characters, unlike the DateTime
            // CreatedDate columns in the new tables.
            AlterColumn("dbo.DisputeRaise", "CreatedDate", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "AWBStatus", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "DisputePercentage", c => c.String(maxLength: 15));
            AlterColumn("dbo.DisputeRaise", "Reason", c => c.Int(nullable: false));
            // Dropping the tables deletes every row recorded in them since Up ran, and the
            // rollback does not copy that data anywhere.
            DropTable("dbo.DisputeSettlement");
            DropTable("dbo.DisputeLog");
        }
    }
}
