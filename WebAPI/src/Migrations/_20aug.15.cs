/*
 * Defines an Entity Framework 6 code-first migration step. Up adds two new tables,
 * dbo.DriverLedgers and dbo.TripSummaries, and Down removes them again. The class is partial: its
 * other half implements IMigrationMetadata, giving the migrator the id 202508201137431_20aug and a
 * Target model snapshot read from the class's embedded resources, which lets the runner place this
 * step among the other migrations and compare models. Up and Down are not called by application
 * code; DbMigration records each CreateTable and DropTable call as an operation, and the migrator
 * turns those into SQL when the database is updated or rolled back. Each table gets only an
 * identity primary key, with no foreign keys, indexes or defaults.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Runs when the database is brought forward to this migration's id. The two CreateTable
        /// calls do not depend on each other, since neither table has a column that references the
        /// other. Swapping them changes only the order of the generated SQL.
        /// </summary>
        public override void Up()
        {
            CreateTable(
                "dbo.DriverLedgers",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DriverId = c.Int(nullable: false),
                        TransactionType = c.String(nullable: false, maxLength: 20),
                        Type = c.String(nullable: false, maxLength: 20),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Description = c.String(),
                        TripPaymentId = c.Int(),
                        AdvanceId = c.Int(),
                        SalaryId = c.Int(),
                        TransactionDate = c.DateTime(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.Int(nullable: false),
                        Status = c.String(nullable: false, maxLength: 20),
                        Expr1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr3 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr4 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr5 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr6 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr7 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr8 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr9 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr10 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr11 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr12 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr13 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr14 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr15 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr16 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr17 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr18 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr19 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ReferenceId = c.String(maxLength: 20),
                        PaymentMethod = c.String(maxLength: 20),
                        BankReference = c.String(maxLength: 100),
                        Expr20 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr21 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr22 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr23 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr24 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr25 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr26 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr27 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr28 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr29 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr30 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr31 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr32 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr33 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr34 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr35 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr36 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr37 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr38 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr39 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr40 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr41 = c.String(maxLength: 20),
                        Expr42 = c.String(maxLength: 20),
                        Expr43 = c.String(maxLength: 20),
                        Expr44 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr45 = c.DateTime(nullable: false),
                        Expr46 = c.DateTime(nullable: false),
                        Expr47 = c.DateTime(nullable: false),
                        Expr48 = c.Int(nullable: false),
                        Expr49 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr50 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr51 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr52 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr53 = c.String(maxLength: 20),
                        Expr54 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr55 = c.Int(nullable: false),
                        Expr56 = c.String(maxLength: 20),
                        Expr57 = c.String(maxLength: 50),
                        Expr58 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr59 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr60 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr61 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr62 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr63 = c.DateTime(),
                        Expr64 = c.DateTime(),
                        Expr65 = c.Int(nullable: false),
                        Expr66 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr67 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr68 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr69 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr70 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr71 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr72 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr73 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr74 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr75 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr76 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr77 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr78 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr79 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr80 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr81 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr82 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr83 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr84 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr85 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr86 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr87 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr88 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr89 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr90 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr91 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr92 = c.String(maxLength: 20),
                        Expr93 = c.String(maxLength: 20),
                        Expr94 = c.String(maxLength: 20),
                        Expr95 = c.String(maxLength: 20),
                        Expr96 = c.String(maxLength: 20),
                        Expr97 = c.String(maxLength: 20),
                        Expr98 = c.String(maxLength: 20),
                        Expr99 = c.String(maxLength: 20),
                        Expr100 = c.String(maxLength: 20),
                        Expr101 = c.String(maxLength: 20),
                        Expr102 = c.String(maxLength: 20),
                        Expr103 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr104 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr105 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr106 = c.DateTime(),
                        Expr107 = c.DateTime(),
                        Expr108 = c.Int(nullable: false),
                        Expr109 = c.String(maxLength: 20),
                        Expr110 = c.String(maxLength: 20),
                        Expr111 = c.String(maxLength: 20),
                        Expr112 = c.String(maxLength: 20),
                        Expr113 = c.Int(nullable: false),
                        Expr114 = c.String(maxLength: 20),
                        Expr115 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr116 = c.DateTime(),
                        Expr117 = c.Int(nullable: false),
                        Expr118 = c.String(maxLength: 20),
                        Expr119 = c.String(maxLength: 20),
                        Expr120 = c.Int(nullable: false),
                        Expr121 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr122 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr123 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expr124 = c.DateTime(),
                        Expr125 = c.DateTime(),
                        Expr126 = c.Int(nullable: false),
                        Expr127 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Creates the trip table, which, unlike the ledger, leaves most of its columns
            // nullable. CompanyId is the only required int besides the identity Id. CustomerId,
            // VehicleId, DriverId, RouteId, ConsignorId, CreatedBy, UpdatedBy and BranchId may all
            // be null and carry no foreign key constraint. TripNumber is a nullable bigint.
            // VehicleCode is limited to 8 characters and InvoiceNo to 20, while Origin,
            // Destination, Remarks, Status, PaymentStatus and the other unbounded strings are
            // nullable nvarchar(max). All amount, distance and fuel columns are required
            // decimal(18,3). For example, a StartKm of 12345.6789 cannot be held exactly, because
            // only three decimals are kept. TotalKm, TotalExpense, NetAmount and PendingAmount are
            // plain stored columns, not computed ones. The database does not derive them from
            // StartKm, EndKm or the other charges, so whatever writes the row must keep them
            // consistent. Every date column, from StartDate through UpdatedDate, is nullable.
            CreateTable(
                "dbo.TripSummaries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TripNumber = c.Long(),
                        CustomerId = c.Int(),
                        VehicleId = c.Int(),
                        VehicleCode = c.String(maxLength: 8),
                        Origin = c.String(),
                        DriverId = c.Int(),
                        Destination = c.String(),
                        FreightAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AdvanceAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FuelAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TollAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LoadingCharges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UnloadingCharges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Remarks = c.String(),
                        OtherCharges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreatedBy = c.Int(),
                        TotalExpense = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Status = c.String(),
                        PaymentStatus = c.String(),
                        StartDate = c.DateTime(),
                        EndDate = c.DateTime(),
                        RouteId = c.Int(),
                        StartKm = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EndKm = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalKm = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FuelLitres = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FuelRate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Mileage = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DriverAllowance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Commission = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TaxAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DiscountAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ReceivedAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PendingAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoiceNo = c.String(maxLength: 20),
                        MaterialType = c.String(),
                        Unit = c.String(),
                        ConsignorId = c.Int(),
                        ConsigneeName = c.String(),
                        Weight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InvoiceDate = c.DateTime(),
                        DeliveryDate = c.DateTime(),
                        UpdatedDate = c.DateTime(),
                        UpdatedBy = c.Int(),
                        CompanyId = c.Int(nullable: false),
                        BranchId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Runs when the database is rolled back to a migration before this one. It undoes Up by
        /// dropping both tables, and every row stored in them is lost; nothing is copied or kept
        /// first.
        /// </summary>
        public override void Down()
        {
            // Drops the tables in the reverse of their creation order. Since no key links the two
            // tables, either order would succeed.
            DropTable("dbo.TripSummaries");
            // After this drop, the schema no longer holds any object that Up created. Running Up
            // again creates both tables empty, with new identity seeds.
            DropTable("dbo.DriverLedgers");
        }
    }
}
