/*
 * Defines an Entity Framework 6 schema migration that adds six tables, for driver types, employee
 * types, employee vehicles, leave requests, a pay structure and vehicle categories, and removes
 * them again on rollback. The migrator calls Up when the database moves forward past this
 * migration and Down when it moves back below it. The other half of this partial class, in the
 * designer file, supplies the Id under which the migrator records this migration as applied and
 * the Target model snapshot read from the class's resources; Source is null. No table references
 * another, so these steps create no foreign keys or extra indexes.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class _20aug : System.Data.Entity.Migrations.DbMigration
    {
        /// <summary>
        /// Each CreateTable call becomes one create-table statement, and the calls run in the order
        /// written. Every table gets an identity integer primary key, so the database assigns key
        /// values on insert and callers do not supply them. A column declared with c.String() and
        /// no length maps to nvarchar(max) and allows nulls. A c.Int() without nullable: false also
        /// allows nulls, as with the two optional IDs in LeaveRequests.
        /// </summary>
        public override void Up()
        {
            // AdminId is required but has no foreign key, so the database accepts any integer
            // here. TName may be null, and nothing stops two rows from sharing the same TName.
            CreateTable(
                "dbo.DriverTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TName = c.String(),
                        AdminId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The key column is ETId, not Id as in DriverTypes. Only ETId is required: EmpType,
            // ShortCode and SSFType may all be null. Nothing makes ShortCode unique, so duplicate
            // codes are stored as given.
            CreateTable(
                "dbo.EmployeeTypes",
                c => new
                    {
                        ETId = c.Int(nullable: false, identity: true),
                        EmpType = c.String(),
                        ShortCode = c.String(),
                        SSFType = c.String(),
                    })
                .PrimaryKey(t => t.ETId);
            
            // EmpId and VCateg are required integers, but no constraint ties them to another
            // table. A row can therefore name an employee or category that does not exist. Because
            // only EVId is keyed, the same EmpId and VCateg pair can also appear more than once.
            CreateTable(
                "dbo.EmployeeVehicles",
                c => new
                    {
                        EVId = c.Int(nullable: false, identity: true),
                        EmpId = c.Int(nullable: false),
                        VCateg = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EVId);
            
            // Most numeric fields are decimal(18,3), which allows up to 15 digits before the point
            // and three after, so 7.5 is stored as 7.500. Every decimal and DateTime column here
            // is non-nullable, so a row must carry a value for each. EF6 maps DateTime to SQL
            // Server's datetime type by default, and a value of DateTime.MinValue lies outside
            // that type's range, so such a value fails on insert. OriginalLeaveSettlementRequestID
            // and ReplacementEmployeeID are the only nullable numeric columns. Every text column,
            // including Note and ApprovalComments, is unbounded nvarchar(max).
            CreateTable(
                "dbo.LeaveRequests",
                c => new
                    {
                        LeaveRequestId = c.Int(nullable: false, identity: true),
                        EmployeeID = c.Int(nullable: false),
                        OriginalDueDate = c.DateTime(nullable: false),
                        LeaveType = c.Int(nullable: false),
                        LeavePartType = c.Int(nullable: false),
                        ArrangementNumber = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RequestedDueDate = c.DateTime(nullable: false),
                        LeaveRequestTime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ActionTime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        WorkTime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DutyMorning = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DutyEvening = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CompensationForTheHoliday = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TransportationAllowance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Saturday = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ClearanceTime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ExcessWorkCompensation = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OneTimeIncentive = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Sunday = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MonthlyIncentive = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OriginalLeaveSettlementRequestID = c.Int(),
                        ReplacementEmployeeID = c.Int(),
                        HandoverWork = c.String(),
                        Note = c.String(),
                        RecordingTime = c.DateTime(nullable: false),
                        SupervisorID = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Sate = c.String(),
                        StateTime = c.DateTime(nullable: false),
                        ApprovalComments = c.String(),
                        ApprovedBy = c.String(),
                        AppliName = c.String(),
                        Appliid_no = c.String(),
                        appli_desig = c.String(),
                        appli_emp_id = c.String(),
                        Aname = c.String(),
                        PSAL = c.String(),
                        Pdesignation = c.String(),
                        pemail = c.String(),
                    })
                .PrimaryKey(t => t.LeaveRequestId);
            
            // The table is keyed by the identity column UID. SId is a separate required integer
            // with no uniqueness, so several rows may share one SId. Designation is the only
            // string declared nullable: false, so rows without it are rejected, while remark may
            // be null. Every amount column is a required decimal(18,3): a row must supply all of
            // them, even as 0, and each value keeps at most three fractional digits, so 1234.5 is
            // stored as 1234.500. The employment date is also required, with the same datetime
            // range limit as the dates in LeaveRequests.
            CreateTable(
                "dbo.Structure",
                c => new
                    {
                        UID = c.Int(nullable: false, identity: true),
                        SId = c.Int(nullable: false),
                        Designation = c.String(nullable: false),
                        SDate = c.DateTime(nullable: false),
                        RMonth = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SBasic = c.Decimal(nullable: false, precision: 18, scale: 3),
                        STBasic = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UPbasic = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CAdvance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTLimit = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LConv = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ATAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        House = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CMedical = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GardAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ClothAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EArrear = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UnMaliciousLeave = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LPay = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ExAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MobAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MSAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Monthly = c.Decimal(nullable: false, precision: 18, scale: 3),
                        mgr = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ekgj = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AchiveInter = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ausu = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ArrearOfInter = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PFajkn = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PFausu = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TransportAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        InterconnectionProvider = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Rnullee = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TGD = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Security = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RIntSchedule = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ExemptionAllban = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ITD = c.Decimal(nullable: false, precision: 18, scale: 3),
                        naddoc = c.Decimal(nullable: false, precision: 18, scale: 3),
                        btazaMS = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EduAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UniAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        mdk = c.Decimal(nullable: false, precision: 18, scale: 3),
                        mdktak = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Qualification = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AirconAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PFEarning = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EvyTime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ManualOvertime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MPallow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TABallow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LicenseAllow = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ATM = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EnglishAllowance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NightShift = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PF = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Festival = c.Decimal(nullable: false, precision: 18, scale: 3),
                        FBAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PAMO = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PMadu = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TDS = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AbsentAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Weed = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Stamp = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Photo = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Health = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Lunch = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Absbal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Retalby = c.Decimal(nullable: false, precision: 18, scale: 3),
                        IJKira = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Nooafdatekharcha = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Welfa = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Course = c.Decimal(nullable: false, precision: 18, scale: 3),
                        employment = c.DateTime(nullable: false),
                        remark = c.String(),
                    })
                .PrimaryKey(t => t.UID);
            
            // VFare is a text column rather than a decimal, so the database compares and sorts it
            // as text, and "10" orders before "9". Both VCategory and VFare may be null. Only
            // VCId, the identity key, is required.
            CreateTable(
                "dbo.VehicleCategories",
                c => new
                    {
                        VCId = c.Int(nullable: false, identity: true),
                        VCategory = c.String(),
                        VFare = c.String(),
                    })
                .PrimaryKey(t => t.VCId);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping the six tables in the opposite order of their creation. Every
        /// row stored in them is lost, and nothing here copies that data elsewhere first. Because
        /// no foreign keys link these tables, the constraints do not force this order. Each
        /// DropTable fails if its table was already removed outside the migrator. A failure partway
        /// leaves the earlier tables dropped and the later ones in place.
        /// </summary>
        public override void Down()
        {
            // VehicleCategories was created last in Up, so it is dropped first.
            DropTable("dbo.VehicleCategories");
            DropTable("dbo.Structure");
            // LeaveRequests is the largest table by column count after Structure. Dropping it
            // discards every stored leave request together with its approval fields.
            DropTable("dbo.LeaveRequests");
            DropTable("dbo.EmployeeVehicles");
            DropTable("dbo.EmployeeTypes");
            // DriverTypes was created first in Up and is dropped last, which completes the reverse
            // order.
            DropTable("dbo.DriverTypes");
        }
    }
}
