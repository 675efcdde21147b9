/*
 * Creates ten unrelated tables with Entity Framework 6 explicit migrations, then removes them
 * again on rollback. Up builds each table around one identity primary key and declares no foreign
 * keys, indexes or defaults, so every link between tables, such as a detail row carrying its
 * header's ID, exists only in values the application writes. Down drops the same ten tables and
 * returns the schema to its prior state. Because automatic migrations are switched off in the
 * configuration, any later schema change needs its own migration class after this one.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Tables are created in the listed order, but since none references another through a
        /// constraint, the order carries no dependency. A column builder without nullable: false
        /// yields a NULL-able column, so nearly every numeric, date and text field may be absent.
        /// Only the identity keys and the IsTaken, Show, AuditState, MigrationState and IsInvoice
        /// columns are NOT NULL, and none has a default, so every insert must give them a value. A
        /// string column without maxLength maps to nvarchar(max) on SQL Server.
        /// </summary>
        public override void Up()
        {
            // AccountID is a 64-bit identity, so the database assigns keys on insert. UserName is
            // capped at 8 characters, Device at 20 and BKashNo at 14; under SQL Server's default
            // settings a longer value fails the insert instead of being shortened. The many
            // money-like columns use decimal(18,3): up to 15 digits before the point and 3 after,
            // so 123456789012345.678 fits but 1000000000000000 does not.
            CreateTable(
                "dbo.Account",
                c => new
                    {
                        AccountID = c.Long(nullable: false, identity: true),
                        AccessID = c.Int(),
                        BranchID = c.Int(),
                        Email = c.String(),
                        UserName = c.String(maxLength: 8),
                        Password = c.String(),
                        PartyID = c.Int(),
                        Designation = c.String(),
                        Phone = c.String(),
                        ConType = c.Int(),
                        AllowLogin = c.Boolean(),
                        Status = c.Int(),
                        Salary = c.Decimal(precision: 18, scale: 3),
                        QuesnAns = c.Int(),
                        Answer = c.String(),
                        ProfilePicture = c.String(),
                        EmpCode = c.String(),
                        NID = c.String(),
                        TIN = c.String(),
                        BirthDate = c.DateTime(),
                        JoinDate = c.DateTime(),
                        Incentive = c.Int(),
                        SalTransfer = c.Decimal(precision: 18, scale: 3),
                        OT = c.Decimal(precision: 18, scale: 3),
                        TA = c.Decimal(precision: 18, scale: 3),
                        DA = c.Decimal(precision: 18, scale: 3),
                        HRent = c.Decimal(precision: 18, scale: 3),
                        AddlDuty = c.Decimal(precision: 18, scale: 3),
                        Medical = c.Decimal(precision: 18, scale: 3),
                        WashBill = c.Decimal(precision: 18, scale: 3),
                        AttBonus = c.Decimal(precision: 18, scale: 3),
                        Education = c.Decimal(precision: 18, scale: 3),
                        OthAdd = c.Decimal(precision: 18, scale: 3),
                        Bank = c.Decimal(precision: 18, scale: 3),
                        SType = c.Decimal(precision: 18, scale: 3),
                        StampCharge = c.Decimal(precision: 18, scale: 3),
                        AdvSalDed = c.Decimal(precision: 18, scale: 3),
                        OthDeduction = c.Decimal(precision: 18, scale: 3),
                        Modeof = c.String(),
                        CustomerTypeId = c.Int(),
                        LastLoginTime = c.DateTime(),
                        LastLogoutTime = c.DateTime(),
                        CompanyId = c.Int(),
                        Active = c.Boolean(),
                        Device = c.String(maxLength: 20),
                        DeviceToken = c.String(),
                        BKashNo = c.String(maxLength: 14),
                    })
                .PrimaryKey(t => t.AccountID);
            
            // The key is a 64-bit identity. ExpenseDetails.BkashAdaID has the same nullable long
            // type, so it can hold any key from here, yet the database never checks that the row
            // it names exists. IsTaken and Show are NOT NULL with no default, so an insert that
            // omits either one fails.
            CreateTable(
                "dbo.BkashAda",
                c => new
                    {
                        BkashAdaID = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(),
                        AdaJama = c.Decimal(precision: 18, scale: 3),
                        AdaNagad = c.Decimal(precision: 18, scale: 3),
                        Note = c.String(),
                        AccountID = c.Int(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        CompItemNameId = c.Long(),
                        IsTaken = c.Boolean(nullable: false),
                        PartyID = c.Int(),
                        Description = c.String(),
                        CashTransferStatus = c.Int(),
                        Show = c.Boolean(nullable: false),
                        PartyType = c.String(),
                        GroupName = c.String(),
                        CompanyId = c.Int(),
                    })
                .PrimaryKey(t => t.BkashAdaID);
            
            // Twenty numbered AccID/AccName pairs are stored as separate columns rather than as
            // rows of a child table, so a category holds at most twenty of them and a twenty-first
            // would need a new migration adding columns. Each pair is a nullable int beside a
            // nullable string, so an ID and its name can be stored inconsistently. YearId and
            // CompanyId are plain nullable ints; rows for different years or companies share this
            // table and differ only by these values.
            CreateTable(
                "dbo.ExpenseCategory",
                c => new
                    {
                        ExpenseCategoryID = c.Int(nullable: false, identity: true),
                        CategoryName = c.String(),
                        Description = c.String(),
                        Head = c.String(),
                        Flag = c.String(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        AccID1 = c.Int(),
                        AccName1 = c.String(),
                        AccID2 = c.Int(),
                        AccName2 = c.String(),
                        AccID3 = c.Int(),
                        AccName3 = c.String(),
                        AccID4 = c.Int(),
                        AccName4 = c.String(),
                        AccID5 = c.Int(),
                        AccName5 = c.String(),
                        AccID6 = c.Int(),
                        AccName6 = c.String(),
                        AccID7 = c.Int(),
                        AccName7 = c.String(),
                        AccID8 = c.Int(),
                        AccName8 = c.String(),
                        AccID9 = c.Int(),
                        AccName9 = c.String(),
                        AccID10 = c.Int(),
                        AccName10 = c.String(),
                        AccID11 = c.Int(),
                        AccName11 = c.String(),
                        AccID12 = c.Int(),
                        AccName12 = c.String(),
                        AccID13 = c.Int(),
                        AccName13 = c.String(),
                        AccID14 = c.Int(),
                        AccName14 = c.String(),
                        AccID15 = c.Int(),
                        AccName15 = c.String(),
                        AccID16 = c.Int(),
                        AccName16 = c.String(),
                        AccID17 = c.Int(),
                        AccName17 = c.String(),
                        AccID18 = c.Int(),
                        AccName18 = c.String(),
                        AccID19 = c.Int(),
                        AccName19 = c.String(),
                        AccID20 = c.Int(),
                        AccName20 = c.String(),
                        YearId = c.Int(),
                        CompanyId = c.Int(),
                    })
                .PrimaryKey(t => t.ExpenseCategoryID);
            
            // Amount here is decimal(10,2), narrower than the 18,3 used in most other tables: at
            // most 8 digits before the point, so 99999999.99 fits while 123456789.00 raises an
            // overflow error. Sequence is a tinyint, holding 0 to 255. ExpenseID and
            // ExpenseCategoryID tie a line to its header and category by value only. AuditState,
            // Show and MigrationState are NOT NULL and must be supplied on every insert.
            CreateTable(
                "dbo.ExpenseDetails",
                c => new
                    {
                        ExpenseDetailID = c.Int(nullable: false, identity: true),
                        ExpenseID = c.Int(),
                        ExpenseCategoryID = c.Int(),
                        LedgerID = c.Int(),
                        Sequence = c.Byte(),
                        Amount = c.Decimal(precision: 10, scale: 2),
                        PartyID = c.Int(),
                        PartyType = c.String(),
                        RefNo = c.String(),
                        RefDate = c.DateTime(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        AuditState = c.Int(nullable: false),
                        Show = c.Boolean(nullable: false),
                        MigrationState = c.Boolean(nullable: false),
                        MigrationDate = c.DateTime(),
                        MigrationEndDate = c.DateTime(),
                        MigrationBy = c.Long(),
                        MigrationName = c.String(),
                        MigrationRemarks = c.String(),
                        InvVoucherNo = c.String(),
                        BkashAdaID = c.Long(),
                        ServiceChargeState = c.String(),
                        CashTransferStatus = c.Int(),
                        MobileBankingRefNo = c.String(),
                        ConvenceChargeBy = c.String(),
                        MasterExpenseDetailID = c.Long(),
                    })
                .PrimaryKey(t => t.ExpenseDetailID);
            
            // HoldID is a 32-bit identity. ReleaseID holds, by value only, the key of a
            // HoldUpRelease row. Amount, ReleaseAmount and DueAmount are stored independently and
            // none is computed by the database, so any relation among them holds only if whoever
            // writes the row keeps it.
            CreateTable(
                "dbo.HoldUp",
                c => new
                    {
                        HoldID = c.Int(nullable: false, identity: true),
                        PeopleID = c.Int(),
                        PeopleName = c.String(),
                        VoucherNo = c.String(),
                        VoucherDate = c.DateTime(),
                        Amount = c.Decimal(precision: 18, scale: 3),
                        ReleaseAmount = c.Decimal(precision: 18, scale: 3),
                        DueAmount = c.Decimal(precision: 18, scale: 3),
                        PayMode = c.String(),
                        BankName = c.String(),
                        BranchName = c.String(),
                        BKashNo = c.String(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        Remarks = c.String(),
                        Party = c.String(),
                        ReleaseID = c.Long(),
                    })
                .PrimaryKey(t => t.HoldID);
            
            // Each of the two hold tables stores the other's key: HoldUp.ReleaseID and
            // HoldUpRelease.HoldID. A link can therefore be written from either side, and the two
            // sides can disagree without any database error. DisAmountP, DisAmount, ReleaseAmount,
            // DueAmount and TotalDuesNow are separate stored decimal(18,3) columns, with no
            // computed relation between them. AuditState is the only required non-key column.
            CreateTable(
                "dbo.HoldUpRelease",
                c => new
                    {
                        ReleaseID = c.Int(nullable: false, identity: true),
                        HoldID = c.Long(),
                        PeopleID = c.Int(),
                        PeopleName = c.String(),
                        VoucherNo = c.String(),
                        ReleaseDate = c.DateTime(),
                        Amount = c.Decimal(precision: 18, scale: 3),
                        DisAmountP = c.Decimal(precision: 18, scale: 3),
                        DisAmount = c.Decimal(precision: 18, scale: 3),
                        ReleaseAmount = c.Decimal(precision: 18, scale: 3),
                        DueAmount = c.Decimal(precision: 18, scale: 3),
                        PayMode = c.String(),
                        BankName = c.String(),
                        BranchName = c.String(),
                        BKashNo = c.String(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        Remarks = c.String(),
                        TotalDuesNow = c.Decimal(precision: 18, scale: 3),
                        AuditState = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ReleaseID);
            
            // Amount, VatAmount and DueAmount are decimal(18,3), but TotalAmount and
            // SubTotalAmount are decimal(10,2). A total can therefore overflow where a single
            // amount does not: 100000000 fits in Amount but is too large for TotalAmount. Names
            // such as MarketName, CategoryName and BillTypeName are stored as copies beside their
            // IDs, so renaming the source record elsewhere leaves these values unchanged.
            // IsInvoice, IsTaken and Show are NOT NULL.
            CreateTable(
                "dbo.Income",
                c => new
                    {
                        IncomeID = c.Int(nullable: false, identity: true),
                        PartyID = c.Int(),
                        LedgerID = c.Int(),
                        MarketID = c.Int(),
                        MarketName = c.String(),
                        Amount = c.Decimal(precision: 18, scale: 3),
                        TranType = c.String(),
                        Description = c.String(),
                        BillNo = c.String(),
                        BillTime = c.DateTime(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        Head = c.String(),
                        DebitCredit = c.String(),
                        IsInvoice = c.Boolean(nullable: false),
                        ExamType = c.String(),
                        IsTaken = c.Boolean(nullable: false),
                        PayMode = c.String(),
                        BankName = c.String(),
                        BranchName = c.String(),
                        ChLNo = c.String(),
                        ChlDate = c.DateTime(),
                        MobileNo = c.String(),
                        Show = c.Boolean(nullable: false),
                        PartyType = c.String(),
                        VatAmount = c.Decimal(precision: 18, scale: 3),
                        VatAddress = c.String(),
                        BINNO = c.String(),
                        DueAmount = c.Decimal(precision: 18, scale: 3),
                        DeptHead = c.String(),
                        UpdatedBy = c.Int(),
                        UpdateDateTime = c.DateTime(),
                        CompanyId = c.Int(),
                        PartyGroupID = c.Int(),
                        PartySubGroupID = c.Int(),
                        PartyNatureID = c.Int(),
                        AreaID = c.Int(),
                        SubAreaID = c.Int(),
                        DistrictID = c.Int(),
                        AENName = c.String(),
                        AENPinCode = c.String(),
                        BillTypeName = c.String(),
                        Description1 = c.String(),
                        Description2 = c.String(),
                        Description3 = c.String(),
                        CategoryName = c.String(),
                        Remarks = c.String(),
                        TotalAmount = c.Decimal(precision: 10, scale: 2),
                        SubTotalAmount = c.Decimal(precision: 10, scale: 2),
                        IncomeModeName = c.String(),
                    })
                .PrimaryKey(t => t.IncomeID);
            
            // Shares the layout of ExpenseDetails apart from its key and category column names,
            // minus Show and the transfer and reference columns that follow MigrationRemarks
            // there. Amount is again decimal(10,2) and Sequence a tinyint from 0 to 255. It is
            // created before the IncomeCategory table that its IncomeCategoryID names, which works
            // only because no constraint links them. AuditState and MigrationState are NOT NULL.
            CreateTable(
                "dbo.IncomeDetails",
                c => new
                    {
                        IncomeDetailID = c.Int(nullable: false, identity: true),
                        IncomeID = c.Int(),
                        IncomeCategoryID = c.Int(),
                        LedgerID = c.Int(),
                        Sequence = c.Byte(),
                        Amount = c.Decimal(precision: 10, scale: 2),
                        PartyID = c.Int(),
                        PartyType = c.String(),
                        RefNo = c.String(),
                        RefDate = c.DateTime(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        AuditState = c.Int(nullable: false),
                        MigrationState = c.Boolean(nullable: false),
                        MigrationDate = c.DateTime(),
                        MigrationEndDate = c.DateTime(),
                        MigrationBy = c.Long(),
                        MigrationName = c.String(),
                        MigrationRemarks = c.String(),
                    })
                .PrimaryKey(t => t.IncomeDetailID);
            
            // Matches ExpenseCategory column for column apart from the key name, including the
            // twenty fixed AccID/AccName pairs and the nullable YearId and CompanyId. The same
            // limits apply: at most twenty pairs per category, and no check that a pair's ID and
            // name agree.
            CreateTable(
                "dbo.IncomeCategory",
                c => new
                    {
                        IncomeCategoryID = c.Int(nullable: false, identity: true),
                        CategoryName = c.String(),
                        Description = c.String(),
                        Head = c.String(),
                        Flag = c.String(),
                        EntryBy = c.Int(),
                        EntryDate = c.DateTime(),
                        EditBy = c.Int(),
                        EditDate = c.DateTime(),
                        AccID1 = c.Int(),
                        AccName1 = c.String(),
                        AccID2 = c.Int(),
                        AccName2 = c.String(),
                        AccID3 = c.Int(),
                        AccName3 = c.String(),
                        AccID4 = c.Int(),
                        AccName4 = c.String(),
                        AccID5 = c.Int(),
                        AccName5 = c.String(),
                        AccID6 = c.Int(),
                        AccName6 = c.String(),
                        AccID7 = c.Int(),
                        AccName7 = c.String(),
                        AccID8 = c.Int(),
                        AccName8 = c.String(),
                        AccID9 = c.Int(),
                        AccName9 = c.String(),
                        AccID10 = c.Int(),
                        AccName10 = c.String(),
                        AccID11 = c.Int(),
                        AccName11 = c.String(),
                        AccID12 = c.Int(),
                        AccName12 = c.String(),
                        AccID13 = c.Int(),
                        AccName13 = c.String(),
                        AccID14 = c.Int(),
                        AccName14 = c.String(),
                        AccID15 = c.Int(),
                        AccName15 = c.String(),
                        AccID16 = c.Int(),
                        AccName16 = c.String(),
                        AccID17 = c.Int(),
                        AccName17 = c.String(),
                        AccID18 = c.Int(),
                        AccName18 = c.String(),
                        AccID19 = c.Int(),
                        AccName19 = c.String(),
                        AccID20 = c.Int(),
                        AccName20 = c.String(),
                        YearId = c.Int(),
                        CompanyId = c.Int(),
                    })
                .PrimaryKey(t => t.IncomeCategoryID);
            
            // The key is named plain Id, unlike the other tables. Amount is decimal(18,2), so it
            // keeps two decimal places where most other money columns here keep three. BillNo and
            // MRNo are ints, unlike the string BillNo in Income, so they cannot store letters or
            // leading zeros: a bill number written as 007 is stored as 7. ExpenseCategoryID sits
            // beside an ExpenseCategory text copy, and only the value links it to the category
            // table.
            CreateTable(
                "dbo.ProfitLoss",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PayType = c.Int(),
                        ResiNO = c.String(),
                        PType = c.Int(),
                        Mode = c.String(),
                        TmID = c.Int(),
                        TranDate = c.DateTime(),
                        Amount = c.Decimal(precision: 18, scale: 2),
                        Flag = c.Int(),
                        BillNo = c.Int(),
                        CreateDate = c.DateTime(),
                        Master = c.String(),
                        Details = c.String(),
                        BankID = c.Int(),
                        UserId = c.Int(),
                        MRNo = c.Int(),
                        Remarks = c.String(),
                        ExpenseCategoryID = c.Int(),
                        ExpenseCategory = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Running this deletes every row in the ten tables as well as their structure. The
        /// AutomaticMigrationDataLossAllowed setting in the configuration applies only to automatic
        /// migrations, so it does not block this explicit rollback.
        /// </summary>
        public override void Down()
        {
            // The drop order differs from the creation order in Up. That is harmless only because
            // no foreign keys exist among these tables; if a constraint were added later, the
            // referencing table would have to be dropped before the table it references.
            DropTable("dbo.HoldUpRelease");
            DropTable("dbo.HoldUp");
            DropTable("dbo.ProfitLoss");
            DropTable("dbo.IncomeCategory");
            DropTable("dbo.IncomeDetails");
            DropTable("dbo.Income");
            DropTable("dbo.ExpenseDetails");
            DropTable("dbo.ExpenseCategory");
            DropTable("dbo.BkashAda");
            DropTable("dbo.Account");
        }
    }
}
