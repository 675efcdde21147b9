/*
 * Creates eighteen tables in the dbo schema and removes them again. The tables cover account
 * types, cost centers, cost objects, projects, sub-accounts, screens, company setup, customer,
 * supplier and employee details, and user rights. The class is partial: its other part implements
 * IMigrationMetadata, returns a fixed Id, leaves Source null and reads the serialized target model
 * from the resource named Target. Entity Framework's migrator calls Up to move the database
 * forward and Down to move it back, so the two must stay mirror images. Apart from primary keys,
 * no constraint, foreign key or index is declared, so the database does not check any link between
 * rows of these tables.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Runs one CreateTable per table, in a fixed order that Down reverses. No table references
        /// another, so the order matters only for keeping Up and Down in step. Each call passes a
        /// lambda whose anonymous object names the columns; the builder c sets each column's type,
        /// length, precision and nullability. PrimaryKey then names the key column. Builder
        /// defaults apply where an argument is left out: c.String() without maxLength becomes
        /// nvarchar(max) on SQL Server, and c.String() and c.DateTime() columns allow null unless
        /// nullable: false is passed.
        /// </summary>
        public override void Up()
        {
            // The key is a bigint identity column, so the database assigns ID values (by default
            // starting at 1 and rising by 1), and an insert does not supply its own. AccessType is
            // the only string column here that is declared non-null: a null value fails, an empty
            // string passes, and anything over 500 characters is rejected. The int columns from
            // DataEntry through Backup, plus Lockip and LockDate, are non-null. On SQL Server,
            // where this builder maps to datetime, a LockDate left at DateTime's default year 1
            // falls below the 1753 floor and the insert fails.
            CreateTable(
                "dbo.AccountTypes",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        TypeName = c.String(maxLength: 8),
                        Description = c.String(maxLength: 50),
                        AccessType = c.String(nullable: false, maxLength: 500),
                        DataEntry = c.Int(nullable: false),
                        DailyEntree = c.Int(nullable: false),
                        BankCompany = c.Int(nullable: false),
                        BankPerson = c.Int(nullable: false),
                        BankProject = c.Int(nullable: false),
                        BankAutoRemove = c.Boolean(nullable: false),
                        LockMonth = c.Boolean(nullable: false),
                        LockAccount = c.Boolean(nullable: false),
                        Users = c.Int(nullable: false),
                        Projects = c.Int(nullable: false),
                        TrhAccounts = c.Int(nullable: false),
                        AccObj = c.Int(nullable: false),
                        FinGoals = c.Int(nullable: false),
                        Currencies = c.Int(nullable: false),
                        Backup = c.Int(nullable: false),
                        dtposted = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                        Lockip = c.Int(nullable: false),
                        LockDate = c.DateTime(nullable: false),
                        StartDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // ParentID and LevelNo are non-null ints with no foreign key or check, so the database
            // accepts any value, including one that matches no row. The thirty posnb/negnb columns
            // cover the base, All and Plan groups, each split into plain, BLCY, FCY, Extend1 and
            // Extend2. All of them are decimal(18,3), which allows 15 digits before the point and
            // 3 after: 123456789012345.678 fits, but 1000000000000000 overflows and the insert
            // fails. Type and OK hold at most one character and PU at most two. Longer values are
            // rejected rather than cut.
            CreateTable(
                "dbo.CostCenters",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Name = c.String(maxLength: 100),
                        Type = c.String(maxLength: 1),
                        ParentID = c.Int(nullable: false),
                        Address = c.String(maxLength: 200),
                        Tel = c.String(maxLength: 20),
                        LevelNo = c.Int(nullable: false),
                        dtposted = c.DateTime(),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Closed = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        Rights = c.String(maxLength: 200),
                        CurrID = c.Int(nullable: false),
                        PU = c.String(maxLength: 2),
                        OK = c.String(maxLength: 1),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                        BeginDate = c.DateTime(),
                        Budgeted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Carries the same thirty posnb/negnb columns as CostCenters, but at decimal(18,2),
            // which means 16 digits before the point and only 2 after. A figure such as 10.125
            // taken from a CostCenters column cannot keep its third decimal place when written
            // here. There are no Code, Name or ParentID columns. Description is limited to 50
            // characters, and Budgeted and Blocked are required flags.
            CreateTable(
                "dbo.CostCenterTypes",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Description = c.String(maxLength: 50),
                        Budgeted = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        dtposted = c.DateTime(),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Combines the CostCenters-style totals, all decimal(18,3), with personal and contact
            // fields. Gender and Status are non-null ints, while DateOfBirth, StartDate and
            // EndDate may be null. Address is limited to 100 characters here but to 200 in
            // CostCenters and Projects, so a longer address accepted there is rejected here.
            // Comments is unbounded. CreawDt may be null while CreaUserID is a required int, so
            // the database does not make the two agree. PUStaff and OTStaff use the same 18,3
            // precision as the totals.
            CreateTable(
                "dbo.CostObjects",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Name = c.String(maxLength: 100),
                        ParentID = c.Int(nullable: false),
                        Type = c.String(maxLength: 1),
                        Address = c.String(maxLength: 100),
                        Tel = c.String(maxLength: 20),
                        LevelNo = c.Int(nullable: false),
                        Gender = c.Int(nullable: false),
                        DateOfBirth = c.DateTime(),
                        City = c.String(maxLength: 50),
                        Country = c.String(maxLength: 50),
                        EMail = c.String(maxLength: 50),
                        BirthPlace = c.String(maxLength: 50),
                        Nationality = c.String(maxLength: 50),
                        Status = c.Int(nullable: false),
                        StartDate = c.DateTime(),
                        EndDate = c.DateTime(),
                        PUStaff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTStaff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Closed = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        Rights = c.String(maxLength: 200),
                        CurrID = c.Int(nullable: false),
                        PU = c.String(maxLength: 2),
                        OK = c.String(maxLength: 1),
                        Comments = c.String(),
                        dtposted = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        CreawDt = c.DateTime(),
                        CreaUserID = c.Int(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                        IsSales = c.Boolean(nullable: false),
                        IsASC = c.Boolean(nullable: false),
                        ReordDays = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // This is the only table besides V_CUSTOMER_DETAILS whose identity key is an int
            // rather than a bigint, so its IDs stop at 2,147,483,647. LoanPercent is
            // decimal(18,2): 12.5 is stored as 12.50, but 12.345 cannot keep its third decimal.
            // DefectedSalaryID is a required int that is not checked against any table. TypeName
            // is unbounded and nullable, and Rights allows 50 characters instead of the 200 used
            // elsewhere. The delete-user column is spelled DelUserID here, unlike DelUserid in the
            // other tables, which matters to any SQL that names it under a case-sensitive
            // collation.
            CreateTable(
                "dbo.HRLoanTypes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        TypeName = c.String(),
                        DefectedSalaryID = c.Int(nullable: false),
                        LoanPercent = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Rights = c.String(maxLength: 50),
                        IsActive = c.Boolean(nullable: false),
                        DelUserID = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Has the same column layout, decimal(18,3) totals and nullability as CostCenters. The
            // one difference is Tel, which allows 100 characters here instead of 20. Code that
            // copies rows between the two tables therefore only needs care with Tel when moving
            // data toward CostCenters. As in CostCenters, ParentID, CurrID and LevelNo are
            // unchecked required ints, and BeginDate may be null.
            CreateTable(
                "dbo.Projects",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Name = c.String(maxLength: 100),
                        Type = c.String(maxLength: 1),
                        ParentID = c.Int(nullable: false),
                        Address = c.String(maxLength: 200),
                        Tel = c.String(maxLength: 100),
                        LevelNo = c.Int(nullable: false),
                        dtposted = c.DateTime(),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Closed = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        Rights = c.String(maxLength: 200),
                        CurrID = c.Int(nullable: false),
                        PU = c.String(maxLength: 2),
                        OK = c.String(maxLength: 1),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                        BeginDate = c.DateTime(),
                        Budgeted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Mirrors CostCenterTypes column for column, including decimal(18,2) totals. A value
            // with three decimals, such as 7.005, cannot be held exactly here even though Projects
            // stores it. Description is capped at 50 characters. IsActive and DelUserid are
            // required, while DelDate stays null until set.
            CreateTable(
                "dbo.ProjectTypes",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Description = c.String(maxLength: 50),
                        Budgeted = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        dtposted = c.DateTime(),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // This is the widest account-level table. AccTypeID, CustType, PayWith, ParentID,
            // ProjID, CostCenterID, TabID and V_Limit are required ints with no foreign keys, so
            // the database never checks them against AccountTypes, Projects or CostCenters.
            // DebtExRate and CreditExRate are decimal(18,2), so a rate of 3.7525 keeps only two
            // decimals (3.75). MinBal, Amount and the Max_ limits use three decimals. Name,
            // Address, Tel, Phones and Comments are unbounded, while Code stops at 20 characters
            // and EMail at 50. The seven flags from IsBank to DeptSlips, along with AnaProj and
            // AnaCostCenter, must all be given.
            CreateTable(
                "dbo.SubAccounts",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Name = c.String(),
                        Type = c.String(maxLength: 1),
                        AccTypeID = c.Int(nullable: false),
                        CustType = c.Int(nullable: false),
                        PayWith = c.Int(nullable: false),
                        ParentID = c.Int(nullable: false),
                        AnaProj = c.Boolean(nullable: false),
                        AnaCostCenter = c.Boolean(nullable: false),
                        ProjID = c.Int(nullable: false),
                        CostCenterID = c.Int(nullable: false),
                        Address = c.String(),
                        Tel = c.String(),
                        LevelNo = c.Int(nullable: false),
                        dtposted = c.DateTime(),
                        posnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnb = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAll = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbAllExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlan = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanBLCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanFCY = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        posnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        negnbPlanExtend2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Closed = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        Rights = c.String(maxLength: 200),
                        CurrID = c.Int(nullable: false),
                        IsBank = c.Boolean(nullable: false),
                        CheqFolder = c.Boolean(nullable: false),
                        SecEmpl = c.Boolean(nullable: false),
                        SecCust = c.Boolean(nullable: false),
                        SecTaxDoc = c.Boolean(nullable: false),
                        DeptBank = c.Boolean(nullable: false),
                        DeptSlips = c.Boolean(nullable: false),
                        DebtExRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreditExRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MinBal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Max_Debt_Diff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Max_Cred_Diff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Max_Diff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Max_Amt = c.Decimal(nullable: false, precision: 18, scale: 3),
                        V_Limit = c.Int(nullable: false),
                        Phones = c.String(),
                        Comments = c.String(),
                        TabID = c.Int(nullable: false),
                        PU = c.String(maxLength: 2),
                        OK = c.String(maxLength: 1),
                        IsActive = c.Boolean(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreawDt = c.DateTime(),
                        CreaUserID = c.Int(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                        EMail = c.String(maxLength: 50),
                        BirthDate = c.DateTime(),
                        ReordDays = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Name allows at most 20 characters, and SQL Server rejects a longer insert with a
            // truncation error instead of shortening it. ActionNo is a required int with no unique
            // constraint, so two rows may carry the same number. IsActive, DelUserid and DelDate
            // follow the same soft-delete column pattern as the other tables.
            CreateTable(
                "dbo.SubScreenActions",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Name = c.String(maxLength: 20),
                        ActionNo = c.Int(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Name is limited to 20 characters, while ControlName is unbounded and nullable.
            // ControlHeight, ControlWidth and ControlType are required ints, so a row must give
            // all three even when one is zero. ParentID is not tied to any ID, and nothing
            // prevents duplicate names or cycles between rows.
            CreateTable(
                "dbo.SubScreens",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Name = c.String(maxLength: 20),
                        ParentID = c.Int(nullable: false),
                        ControlName = c.String(),
                        ControlHeight = c.Int(nullable: false),
                        ControlWidth = c.Int(nullable: false),
                        ControlType = c.Int(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        DelUserid = c.Int(nullable: false),
                        DelDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            // This is the only table keyed on a plain int without identity. Every insert must
            // supply CompNo itself, zero is an accepted key, and a second row with the same CompNo
            // fails with a primary-key violation. Compcode is limited to 10 characters. Compname,
            // Username and Pass are unbounded and may be null.
            CreateTable(
                "dbo.SystemSetups",
                c => new
                    {
                        Compcode = c.String(maxLength: 10),
                        Compname = c.String(),
                        Username = c.String(),
                        Pass = c.String(),
                        CompNo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CompNo);
            
            // ACCTID is an int identity, so the database numbers customers and the numbers stop at
            // 2,147,483,647. Yes/no-style columns such as TAXFLAG, ISSAMS, ISTAXABLE, ISVIP,
            // ACTIVEFLAG, ISPOS and ISAllowEDI are unbounded nullable strings, so the database
            // accepts any text or null in them. Amount-like limits (DISCOUNTLIMIT, CREDITLIMIT,
            // CREDITFACILITYLIMIT, TOLERANCEDPER) are ints and hold whole numbers only.
            // BASELINEDATE, dtposted and LOCKDATE are required dates and must be within the
            // datetime range.
            CreateTable(
                "dbo.V_CUSTOMER_DETAILS",
                c => new
                    {
                        ACCTID = c.Int(nullable: false, identity: true),
                        CODE = c.String(),
                        NAME = c.String(),
                        ADDRESSID = c.Int(nullable: false),
                        MOBILE = c.String(),
                        BUSINESSID = c.Int(nullable: false),
                        EMAIL = c.String(),
                        STREETNAME = c.String(),
                        BUILDINGNO = c.String(),
                        POBOX = c.String(),
                        ACCTTYPEID = c.Int(nullable: false),
                        TAXFILENO = c.String(),
                        TAXFLAG = c.String(),
                        REGTAXID = c.Int(nullable: false),
                        COUNTRYOFORIGINID = c.Int(nullable: false),
                        ACTIVITYID = c.Int(nullable: false),
                        BUSINESSNAME = c.String(),
                        CRIN = c.String(),
                        BASELINEBRANCHID = c.Int(nullable: false),
                        COUNTERID = c.Int(nullable: false),
                        STAFFID = c.Int(nullable: false),
                        PARENTID = c.Int(nullable: false),
                        CURRENCYID = c.Int(nullable: false),
                        POS = c.Int(nullable: false),
                        POSEXTEND1 = c.Int(nullable: false),
                        POSEXTEND2 = c.Int(nullable: false),
                        NEG = c.Int(nullable: false),
                        NEGEXTEND1 = c.Int(nullable: false),
                        NEGEXTEND2 = c.Int(nullable: false),
                        BANKID = c.Int(nullable: false),
                        BASELINEDATE = c.DateTime(nullable: false),
                        NAMEL = c.String(),
                        PHONE = c.String(),
                        FAX = c.String(),
                        WEBSITE = c.String(),
                        LANDMARK = c.String(),
                        LINENO = c.String(),
                        BUILDINGNAME = c.String(),
                        ZIP = c.String(),
                        LICENSENAME = c.String(),
                        FINANCIALENTITYNO = c.String(),
                        ROUNDTYPE = c.String(),
                        ISSAMS = c.String(),
                        ISTAXABLE = c.String(),
                        DISCOUNTLIMIT = c.Int(nullable: false),
                        ISVIP = c.String(),
                        ACTIVEFLAG = c.String(),
                        AREAID = c.Int(nullable: false),
                        NOTES = c.String(),
                        dtposted = c.DateTime(nullable: false),
                        CALCULATEENTEREXITTIMEATT = c.String(),
                        COUNTRYID = c.Int(nullable: false),
                        DEPARTMENTID = c.Int(nullable: false),
                        ISUSELOYALTY = c.String(),
                        LOCKDATE = c.DateTime(nullable: false),
                        TAXCLASSIFICATIONID = c.Int(nullable: false),
                        CREDITLIMIT = c.Int(nullable: false),
                        TAXDOCGROUPID = c.Int(nullable: false),
                        TAXLIABILITYID = c.Int(nullable: false),
                        LINEOFBUSINESSID = c.Int(nullable: false),
                        FORMULATIONID = c.Int(nullable: false),
                        CREDITFACILITYLIMIT = c.Int(nullable: false),
                        TOLERANCEDPER = c.Int(nullable: false),
                        TOLERANCEDAYS = c.Int(nullable: false),
                        ISPOS = c.String(),
                        FacilitatedPostingAge = c.Int(nullable: false),
                        ISAllowEDI = c.String(),
                        EDISenderID = c.String(),
                        EDIContactName = c.String(),
                        EDIContactPhone = c.String(),
                        receiptAutoCash = c.String(),
                        EDIReciverID = c.String(),
                        IsSupervisory = c.String(),
                    })
                .PrimaryKey(t => t.ACCTID);
            
            // ACCTID has no identity here, so the caller supplies it, and a duplicate fails as a
            // primary-key violation. Several columns share names with V_CUSTOMER_DETAILS but not
            // types. ROUNDTYPE, ISSAMS, ISTAXABLE, ACTIVEFLAG and ISPOS are required ints here but
            // nullable strings there, so code moving values between the two tables must convert
            // them, for example from "1" to 1. ISCASH, NAISSAMS, AccountTypeID and
            // SUPPLIERCATEGORYID are also required ints with no checks. BASELINEDATE and dtposted
            // must be given.
            CreateTable(
                "dbo.V_SUPPLIER_DETAILS",
                c => new
                    {
                        ACCTID = c.Int(nullable: false),
                        BANKID = c.Int(nullable: false),
                        TAXFILENO = c.String(),
                        TAXFLAG = c.String(),
                        REGTAXID = c.Int(nullable: false),
                        STATEID = c.Int(nullable: false),
                        COUNTERID = c.Int(nullable: false),
                        BASELINEDATE = c.DateTime(nullable: false),
                        BASELINEBRANCHID = c.Int(nullable: false),
                        BUSINESSID = c.Int(nullable: false),
                        POS = c.Int(nullable: false),
                        POSEXTEND1 = c.Int(nullable: false),
                        POSEXTEND2 = c.Int(nullable: false),
                        NEG = c.Int(nullable: false),
                        NEGEXTEND1 = c.Int(nullable: false),
                        NEGEXTEND2 = c.Int(nullable: false),
                        CODE = c.String(),
                        NAME = c.String(),
                        NAMEL = c.String(),
                        PHONE = c.String(),
                        FAX = c.String(),
                        EMAIL = c.String(),
                        WEBSITE = c.String(),
                        ADDRESSID = c.Int(nullable: false),
                        STREETNAME = c.String(),
                        BUILDINGNO = c.String(),
                        POBOX = c.String(),
                        LANDMARK = c.String(),
                        LINENO = c.String(),
                        BUILDINGNAME = c.String(),
                        ZIP = c.String(),
                        IBAN = c.String(),
                        LICENSENAME = c.String(),
                        FINANCIALENTITYNO = c.String(),
                        ROUNDTYPE = c.Int(nullable: false),
                        ISSAMS = c.Int(nullable: false),
                        ISCASH = c.Int(nullable: false),
                        ISTAXABLE = c.Int(nullable: false),
                        ACTIVEFLAG = c.Int(nullable: false),
                        AREAID = c.Int(nullable: false),
                        NOTES = c.String(),
                        dtposted = c.DateTime(nullable: false),
                        CREDITLIMIT = c.Int(nullable: false),
                        COUNTRYID = c.Int(nullable: false),
                        ISPOS = c.Int(nullable: false),
                        DEPARTMENTID = c.Int(nullable: false),
                        NAISSAMS = c.Int(nullable: false),
                        AccountTypeID = c.Int(nullable: false),
                        SUPPLIERCATEGORYID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ACCTID);
            
            // EMPLOYEEID is a bigint identity. BIRTHDATE, HIREDATE, LEAVINGDATE and dtposted are
            // all required dates, so every insert must fill all four with values inside the
            // datetime range. Flag-like columns such as ISSUPER, ISDRIVER, ISCASHIER and
            // ISPURCHASER are nullable strings of any length. Limits like MaxDiscount,
            // MaxDebtLimit, VOUCHERLIMIT, POSMaxAmount and MaxPurchasePrice are required ints, so
            // they hold whole numbers only: a limit of 12.5 cannot be stored exactly. The AUTO
            // columns are all unbounded strings, including AUTOMAKYEAR.
            CreateTable(
                "dbo.v_EMPLOYEE_DETAILS",
                c => new
                    {
                        EMPLOYEEID = c.Long(nullable: false, identity: true),
                        CODE = c.String(),
                        FIRSTNAME = c.String(),
                        LASTNAME = c.String(),
                        FATHERNAME = c.String(),
                        BIRTHDATE = c.DateTime(nullable: false),
                        GENDER = c.String(),
                        IDNO = c.String(),
                        ADDRESSID = c.Int(nullable: false),
                        NATIONALITYID = c.Int(nullable: false),
                        EMAIL = c.String(),
                        PHONE = c.String(),
                        MOBILENO = c.String(),
                        MARITALSTATUSID = c.Int(nullable: false),
                        JOBID = c.Int(nullable: false),
                        USERID = c.Int(nullable: false),
                        ISSUPER = c.String(),
                        HIREDATE = c.DateTime(nullable: false),
                        LEAVINGDATE = c.DateTime(nullable: false),
                        ACTIVEFLAG = c.String(),
                        AREAID = c.Int(nullable: false),
                        LEVELID = c.Int(nullable: false),
                        NOTES = c.String(),
                        dtposted = c.DateTime(nullable: false),
                        ISOLE = c.String(),
                        ISDRIVER = c.String(),
                        ISWORKONWEEKEND = c.String(),
                        SPECIALJOB = c.String(),
                        ISCASHIER = c.String(),
                        CLASSIFICATIONID = c.Int(nullable: false),
                        ISSTORESTAFF = c.String(),
                        CHEQUENO = c.String(),
                        ROUTEID = c.Int(nullable: false),
                        ISVOUCHER = c.String(),
                        ISSALESMAN = c.String(),
                        VOUCHERLIMIT = c.Int(nullable: false),
                        ISMATERIALREQUISITION = c.String(),
                        PriceLevel = c.Int(nullable: false),
                        Cost = c.Int(nullable: false),
                        Commissions = c.Int(nullable: false),
                        PosPriceLevel = c.Int(nullable: false),
                        ISCOLLECTOR = c.String(),
                        MaxDiscount = c.Int(nullable: false),
                        MaxDebtLimit = c.Int(nullable: false),
                        MaxBonus = c.Int(nullable: false),
                        References = c.String(),
                        SOCIALSECURITYID = c.Int(nullable: false),
                        ISUSESOCIALSECURITY = c.String(),
                        MonthlysHireSecurities = c.Int(nullable: false),
                        ISINSUF = c.String(),
                        ISTAXED = c.String(),
                        INFINFO = c.String(),
                        TAXEXEMPTIONID = c.Int(nullable: false),
                        ISALLOWCHANGEDISCOUNT = c.String(),
                        ISPAYDEAFCOLLECT = c.String(),
                        MaxChangePrice = c.Int(nullable: false),
                        POSMaxAmount = c.Int(nullable: false),
                        POSMaxDiscount = c.Int(nullable: false),
                        ISAttendance = c.String(),
                        ISNOTEXPIRED = c.String(),
                        MaxUSED = c.Int(nullable: false),
                        ISOPERATIONS = c.String(),
                        ISSHIFTMANAGEMENTSTAFF = c.String(),
                        ISMECHANIC = c.String(),
                        DRIVINGLICENSENOTSAME = c.String(),
                        AUTOMK = c.String(),
                        AUTOMODEL = c.String(),
                        AUTOMAKYEAR = c.String(),
                        AUTOCERTIFICATENUMBER = c.String(),
                        AUTOPLATENUMBER = c.String(),
                        REFUNDINVOICESERIES = c.Int(nullable: false),
                        ALLOWCHANGEVALUEINVOICES = c.String(),
                        MaxPurchasePrice = c.Int(nullable: false),
                        NOTIFYPURCHASEPRICEFALL = c.String(),
                        ISPURCHASER = c.String(),
                    })
                .PrimaryKey(t => t.EMPLOYEEID);
            
            // PROJECTID is a bigint identity. PROP_SELL_PRICE and PROP_BUY_PRICE are ints, so
            // prices are whole units and 19.99 cannot be stored. The POS/NEG columns here are
            // ints, whereas Projects keeps its totals as decimal(18,3). ISSUMMARY and ACTIVEFLAG
            // are ints here, not booleans or strings. CREATION_DATE, dtposted, LOCKDATE and
            // BASELINEDATE are all required dates. The remaining ID columns, such as PARENTID,
            // BRANCHID, SMSSETID and the two stack IDs, are required ints with no foreign keys.
            CreateTable(
                "dbo.v_PROJECT_DETAILS",
                c => new
                    {
                        PROJECTID = c.Long(nullable: false, identity: true),
                        CODE = c.String(),
                        NAME = c.String(),
                        ADDRESSID = c.Int(nullable: false),
                        STREETNAME = c.String(),
                        BUILDINGNO = c.String(),
                        LANDMARK = c.String(),
                        POBOX = c.String(),
                        ZIP = c.String(),
                        LINENO = c.String(),
                        BUILDINGNAME = c.String(),
                        CREATION_DATE = c.DateTime(nullable: false),
                        PROP_SELL_PRICE = c.Int(nullable: false),
                        PROP_BUY_PRICE = c.Int(nullable: false),
                        EMAIL = c.String(),
                        PHONE = c.String(),
                        WEBSITE = c.String(),
                        NOTES = c.String(),
                        PARENTID = c.Int(nullable: false),
                        ISSUMMARY = c.Int(nullable: false),
                        USERID = c.Int(nullable: false),
                        BRANCHID = c.Int(nullable: false),
                        COUNTERID = c.Int(nullable: false),
                        ACTIVEFLAG = c.Int(nullable: false),
                        dtposted = c.DateTime(nullable: false),
                        LOCKDATE = c.DateTime(nullable: false),
                        AREAID = c.Int(nullable: false),
                        BASELINEDATE = c.DateTime(nullable: false),
                        BASELINEBRANCHID = c.Int(nullable: false),
                        PROD_INV_STACK_ID = c.Int(nullable: false),
                        REQ_INV_STACK_ID = c.Int(nullable: false),
                        ServiceChargesInvRule = c.Int(nullable: false),
                        ServiceChargesRefundInvRule = c.Int(nullable: false),
                        ServiceChargesInRequests = c.Int(nullable: false),
                        SMSSETID = c.Int(nullable: false),
                        POS = c.Int(nullable: false),
                        POSEXTEND1 = c.Int(nullable: false),
                        POSEXTEND2 = c.Int(nullable: false),
                        NEG = c.Int(nullable: false),
                        NEGEXTEND1 = c.Int(nullable: false),
                        NEGEXTEND2 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PROJECTID);
            
            // ID is a bigint identity. ProjProductGroup and VATProductGroup are required ints that
            // are not checked against any table. CreateCostUnit, CreateStaff, CreateFinDetails,
            // Closed, Blocked and IsActive are required flags, so each insert must state them all.
            // dtposted is the only nullable date. Code allows 20 characters, and Name and Tel
            // allow 100 each.
            CreateTable(
                "dbo.v_PROJECT_SETTINGS_DETAILS",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Name = c.String(maxLength: 100),
                        ParentID = c.Int(nullable: false),
                        Tel = c.String(maxLength: 100),
                        ProjProductGroup = c.Int(nullable: false),
                        VATProductGroup = c.Int(nullable: false),
                        CreateCostUnit = c.Boolean(nullable: false),
                        CreateStaff = c.Boolean(nullable: false),
                        CreateFinDetails = c.Boolean(nullable: false),
                        Closed = c.Boolean(nullable: false),
                        Blocked = c.Boolean(nullable: false),
                        dtposted = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // The name argument gives a column a database name that differs from its property
            // name. For example, property read maps to column :read and autoincomes to :auto
            // incomes. Because these names hold a colon and sometimes spaces, hand-written SQL
            // must bracket them, as in [:auto incomes], and the entity mapping must use exactly
            // these names or queries fail. The four access flags are required bits, while the
            // other five renamed columns are nullable strings. DefStartDate and DefToDate are
            // ints, not dates, and posteddt is a required date.
            CreateTable(
                "dbo.v_USER_ROLES_RIGHTS",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ParentID = c.Int(nullable: false),
                        Description = c.String(),
                        read = c.Boolean(nullable: false, name: ":read"),
                        post = c.Boolean(nullable: false, name: ":post"),
                        update = c.Boolean(nullable: false, name: ":update"),
                        print = c.Boolean(nullable: false, name: ":print"),
                        autoincomes = c.String(name: ":auto incomes"),
                        autoExpenses = c.String(name: ":auto Expenses"),
                        ImportBatches = c.String(name: ":Import Batches"),
                        importbatch2 = c.String(name: ":import batch 2"),
                        Audit = c.String(name: ":Audit"),
                        IsDeleted = c.Boolean(nullable: false),
                        posteddt = c.DateTime(nullable: false),
                        Recstatus = c.String(),
                        IsDefault = c.Boolean(nullable: false),
                        NotAllowed = c.Boolean(nullable: false),
                        DefStartDate = c.Int(nullable: false),
                        DefToDate = c.Int(nullable: false),
                        CheqFolderRights = c.String(),
                        StmtRights = c.String(),
                        IsLoadTabletData = c.Boolean(nullable: false),
                        DefSalesEmployeeGroup = c.Int(nullable: false),
                        DefSalesEmployee = c.Int(nullable: false),
                        DefPOSEmployeeGroup = c.Int(nullable: false),
                        DefPOSEmployee = c.Int(nullable: false),
                        DefEquipmentEmployeeGroup = c.Int(nullable: false),
                        DefEquipmentEmployee = c.Int(nullable: false),
                        DefPurchaseEmployeeGroup = c.Int(nullable: false),
                        DefPurchaseEmployee = c.Int(nullable: false),
                        DefMaterialEmployeeGroup = c.Int(nullable: false),
                        DefMaterialEmployee = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // This is the smallest table: a bigint identity key plus a Name of at most 50
            // characters, which may be null.
            CreateTable(
                "dbo.VWCreateTable",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        Name = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping every table it created, in the opposite order, so the last table
        /// created goes first. Because Up declares no foreign keys, this order only mirrors Up and
        /// is not forced by any constraint. Dropping a table deletes its rows, so running Down
        /// discards all data held in these eighteen tables. A table added to Up needs a matching
        /// DropTable here; otherwise reverting leaves it in place, and reapplying Up then fails
        /// because CreateTable finds the table already exists.
        /// </summary>
        public override void Down()
        {
            // VWCreateTable was the last table Up created, so it is the first to be dropped.
            DropTable("dbo.VWCreateTable");
            // Dropping this table also removes the colon-named columns, so no separate column
            // drops are needed.
            DropTable("dbo.v_USER_ROLES_RIGHTS");
            DropTable("dbo.v_PROJECT_SETTINGS_DETAILS");
            DropTable("dbo.v_PROJECT_DETAILS");
            DropTable("dbo.v_EMPLOYEE_DETAILS");
            DropTable("dbo.V_SUPPLIER_DETAILS");
            // Customer rows go with this table, and reapplying Up restarts the ACCTID identity
            // from its seed.
            DropTable("dbo.V_CUSTOMER_DETAILS");
            // The CompNo values that callers supplied are lost here, and reapplying Up leaves the
            // table empty until they are inserted again.
            DropTable("dbo.SystemSetups");
            DropTable("dbo.SubScreens");
            DropTable("dbo.SubScreenActions");
            // All sub-account balances and limits are lost with this table; nothing in the
            // database copies them elsewhere first.
            DropTable("dbo.SubAccounts");
            DropTable("dbo.ProjectTypes");
            // Projects and ProjectTypes are dropped one after the other, matching their creation
            // order in Up in reverse.
            DropTable("dbo.Projects");
            DropTable("dbo.HRLoanTypes");
            DropTable("dbo.CostObjects");
            DropTable("dbo.CostCenterTypes");
            DropTable("dbo.CostCenters");
            // AccountTypes was created first in Up and is dropped last, which completes the
            // reversal.
            DropTable("dbo.AccountTypes");
        }
    }
}
