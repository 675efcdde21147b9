/*
 * Defines an Entity Framework code-first migration that adds three billing tables, TblBillUnit,
 * TblBillDetails and TblBillHeader, and can remove them again. Up creates each table with an
 * identity primary key and mostly nullable columns. No foreign keys or indexes are declared, so
 * the database does not enforce any link between the tables. Down drops the same three tables, so
 * applying Up and then Down returns the schema to its prior state. Rows already in these tables
 * are lost when Down runs.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class _20aug : DbMigration
    {
        /// <summary>
        /// Creates the tables in a fixed order, but none refers to another, so no table depends on
        /// an earlier one. Columns whose builder call gives no nullable argument are created as
        /// nullable. A caller may therefore leave every field except the key empty.
        /// </summary>
        public override void Up()
        {
            // Holds one row per unit with its area, value and tax, each kept in three amounts
            // (plain, Dollar and Dinar). The key is a bigint identity. UnitId is a separate
            // nullable long with no constraint tying it to any other table.
            CreateTable(
                "dbo.TblBillUnit",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        UnitId = c.Long(),
                        UnitCode = c.String(maxLength: 10),
                        MarketId = c.Int(),
                        MarketName = c.String(maxLength: 150),
                        ProductTypeId = c.Int(),
                        ProductName = c.String(maxLength: 350),
                        ClassId = c.Int(),
                        ClassName = c.String(maxLength: 250),
                        Area = c.Decimal(precision: 18, scale: 3),
                        AreaDollar = c.Decimal(precision: 18, scale: 3),
                        AreaDinar = c.Decimal(precision: 18, scale: 3),
                        Value = c.Decimal(precision: 18, scale: 3),
                        ValueDollar = c.Decimal(precision: 18, scale: 3),
                        ValueDinar = c.Decimal(precision: 18, scale: 3),
                        Ftax = c.Decimal(precision: 18, scale: 3),
                        FtaxDollar = c.Decimal(precision: 18, scale: 3),
                        FtaxDinar = c.Decimal(precision: 18, scale: 3),
                        StatusId = c.String(maxLength: 350),
                        CreatedBy = c.String(maxLength: 350),
                        CreatedDate = c.DateTime(precision: 0),
                        IP = c.String(maxLength: 350),
                    })
                .PrimaryKey(t => t.Id);
            
            // Holds per-client, per-floor billing lines. Its Id is a 32-bit int identity, unlike
            // the 64-bit keys of the other two tables. It also carries a UnitId long that the
            // database does not check. The net, paid, rest and profit amounts are declared as
            // strings of up to 350 characters rather than decimals. As a result, the database
            // stores them as text and does not check them as numbers.
            CreateTable(
                "dbo.TblBillDetails",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UnitsCount = c.Int(),
                        UnitCode = c.String(maxLength: 10),
                        MarketId = c.Int(),
                        MarketName = c.String(maxLength: 150),
                        ProductTypeId = c.Int(),
                        ProductName = c.String(maxLength: 350),
                        ClientId = c.Int(),
                        ClientName = c.String(maxLength: 350),
                        ClientPhone = c.String(maxLength: 15),
                        AccountNumber = c.Decimal(precision: 18, scale: 3),
                        FloorId = c.Int(),
                        FloorName = c.String(maxLength: 350),
                        FloorArea = c.Decimal(precision: 18, scale: 3),
                        FloorValue = c.Decimal(precision: 18, scale: 3),
                        FloorValueDollar = c.Decimal(precision: 18, scale: 3),
                        FloorValueDinar = c.Decimal(precision: 18, scale: 3),
                        TotalValue = c.Decimal(precision: 18, scale: 3),
                        TotalValueDollar = c.Decimal(precision: 18, scale: 3),
                        TotalValueDinar = c.Decimal(precision: 18, scale: 3),
                        NetValue = c.String(maxLength: 350),
                        NetValueDollar = c.String(maxLength: 350),
                        NetValueDinar = c.String(maxLength: 350),
                        PaidValue = c.String(maxLength: 350),
                        PaidValueDollar = c.String(maxLength: 350),
                        PaidValueDinar = c.String(maxLength: 350),
                        RestValue = c.String(maxLength: 350),
                        RestValueDollar = c.String(maxLength: 350),
                        RestValueDinar = c.String(maxLength: 350),
                        Profit = c.String(maxLength: 350),
                        ProfitDollar = c.String(maxLength: 350),
                        ProfitDinar = c.String(maxLength: 350),
                        Ftax = c.Decimal(precision: 18, scale: 3),
                        FtaxDollar = c.Decimal(precision: 18, scale: 3),
                        FtaxDinar = c.Decimal(precision: 18, scale: 3),
                        NetFtax = c.Decimal(precision: 18, scale: 3),
                        NetFtaxDollar = c.Decimal(precision: 18, scale: 3),
                        NetFTaxDinar = c.Decimal(precision: 18, scale: 3),
                        StatusId = c.String(maxLength: 350),
                        StatusName = c.String(maxLength: 350),
                        UnitId = c.Long(),
                        CreatedBy = c.String(maxLength: 350),
                        CreatedDate = c.DateTime(precision: 0),
                        IP = c.String(maxLength: 350),
                    })
                .PrimaryKey(t => t.Id);
            
            // Holds the bill summary, including period, payment count, start and end dates, and
            // confirmation data.
            CreateTable(
                "dbo.TblBillHeader",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        BillId = c.Decimal(nullable: false, precision: 18, scale: 0),
                        UnitsCount = c.Int(),
                        MarketId = c.Int(),
                        MarketName = c.String(maxLength: 150),
                        ProductTypeId = c.Int(),
                        ProductName = c.String(maxLength: 350),
                        ClientId = c.Int(),
                        ClientName = c.String(maxLength: 350),
                        AccountNumber = c.Decimal(precision: 18, scale: 3),
                        TotalArea = c.Decimal(precision: 18, scale: 3),
                        TotalValue = c.Decimal(precision: 18, scale: 3),
                        TotalValueDollar = c.Decimal(precision: 18, scale: 3),
                        TotalValueDinar = c.Decimal(precision: 18, scale: 3),
                        Ftax = c.Decimal(precision: 18, scale: 3),
                        FtaxDollar = c.Decimal(precision: 18, scale: 3),
                        FtaxDinar = c.Decimal(precision: 18, scale: 3),
                        StatusId = c.String(maxLength: 350),
                        StatusName = c.String(maxLength: 350),
                        PeriodId = c.String(maxLength: 350),
                        PeriodName = c.String(maxLength: 350),
                        PeriodPaymentId = c.String(maxLength: 350),
                        PeriodPaymentName = c.String(maxLength: 350),
                        PaymentsNo = c.Int(),
                        StartDate = c.DateTime(precision: 0),
                        EndDate = c.DateTime(precision: 0),
                        ConfrimId = c.Long(),
                        ConfrimDate = c.DateTime(precision: 0),
                        ConfrimBy = c.Int(),
                        CreatedBy = c.String(maxLength: 350),
                        CreatedDate = c.DateTime(precision: 0),
                        IP = c.String(maxLength: 350),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping all three tables, which discards every row in them.
        /// </summary>
        public override void Down()
        {
            // Drops the tables in the reverse of their creation order. Because no foreign keys
            // join them, any order would succeed.
            DropTable("dbo.TblBillHeader");
            DropTable("dbo.TblBillDetails");
            DropTable("dbo.TblBillUnit");
        }
    }
}
