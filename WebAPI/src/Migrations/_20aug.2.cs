/*
 * Defines a schema migration that creates three tables when applied and drops them when rolled
 * back. The first is a header table keyed by an identity integer. The second is a detail table
 * whose rows hold the header's MasterAIStockID as a plain non-null integer. The third is a log
 * table that repeats every header column and adds three non-null integer columns. Up creates them
 * in header, detail, log order, and Down drops them in the reverse order. Only primary keys are
 * declared here, with no foreign keys or indexes, so rows relate to each other by matching values
 * alone.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Entity Framework runs this when the database is migrated forward past this migration. A
        /// column gets NOT NULL only where nullable: false is written, so every other int, date and
        /// string column accepts null. A string with no maxLength becomes the provider's unbounded
        /// string type.
        /// </summary>
        public override void Up()
        {
            // In the header table, only the identity key, MasterType, MasterGroup and MasterChkSts
            // are non-null, so an insert must supply the last three; every other column may be
            // left null. String limits such as maxLength 40 on OrgID or 1 on CustomerCatType
            // reject longer values at save time.
            CreateTable(
                "dbo.TBL_BO_FK_INTEREST",
                c => new
                    {
                        MasterAIStockID = c.Int(nullable: false, identity: true),
                        OrgID = c.String(maxLength: 40),
                        CompID = c.String(maxLength: 20),
                        DivID = c.String(maxLength: 20),
                        MasterAIStockFromDate = c.DateTime(precision: 0),
                        MasterAIStockToDate = c.DateTime(precision: 0),
                        MasterCustCategoryID = c.Int(),
                        AIStockCode = c.String(maxLength: 50),
                        AIStockName = c.String(maxLength: 200),
                        NewStockCode = c.String(),
                        ItemHeadId = c.String(),
                        SubHeadId = c.String(),
                        Nature = c.Int(),
                        YLYDepOption = c.Int(),
                        HideYLYDep = c.String(),
                        MasterDispName = c.String(maxLength: 50),
                        MasterModeId = c.Int(),
                        MasterDisplayAs = c.Int(),
                        MasterType = c.Int(nullable: false),
                        MasterGroup = c.Int(nullable: false),
                        MasterAuthStatus = c.String(maxLength: 20),
                        MasterAuthBy = c.String(maxLength: 20),
                        MasterAuthOn = c.DateTime(precision: 0),
                        MasterChkSts = c.Boolean(nullable: false),
                        MasterEntryStatus = c.String(maxLength: 20),
                        MasterEntryBy = c.String(maxLength: 20),
                        MasterEntryOn = c.DateTime(precision: 0),
                        MasterModifiedStatus = c.String(maxLength: 20),
                        MasterModifiedBy = c.String(maxLength: 20),
                        MasterModifiedOn = c.DateTime(precision: 0),
                        LykPayableOrReceivable = c.String(maxLength: 5),
                        LykBrkProAccCd = c.String(maxLength: 50),
                        LykBrkProvHeadID = c.String(),
                        LykBrkProvSubHId = c.String(),
                        LykBrkProvNature = c.Int(),
                        CCID = c.Int(),
                        LocId = c.Int(),
                        DEPProvHeadID = c.String(),
                        DEPProvSubHID = c.String(),
                        DEPProvNature = c.Int(),
                        CustomerCatType = c.String(maxLength: 1),
                    })
                .PrimaryKey(t => t.MasterAIStockID);
            
            // The detail table has its own identity key. Its MasterAIStockID is not an identity
            // and has no constraint, so it must be set to an existing header key by the code that
            // inserts rows, and deleting a header row leaves its detail rows in place. The three
            // rate columns are decimal(18,2), so a value like 12.345 keeps only two decimal
            // places. Some columns differ from the header: LykPayableOrReceivable has no length
            // limit, and LykBrkProHeadID is spelled differently from the header's
            // LykBrkProvHeadID. Copying between the tables therefore needs explicit column
            // mapping.
            CreateTable(
                "dbo.TBL_BO_FK_INTEREST_D",
                c => new
                    {
                        MasterAIStockDID = c.Int(nullable: false, identity: true),
                        MasterAIStockID = c.Int(nullable: false),
                        MasterCustOverallTypeId = c.Int(nullable: false),
                        MasterCustCategoryTypeId = c.Int(nullable: false),
                        HeadId = c.String(),
                        SubHeadId = c.String(),
                        Nature = c.Int(nullable: false),
                        InterestType = c.Int(nullable: false),
                        ROI_Rate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        COd_Rate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        BROR_Rate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MasterAuthStatus = c.String(maxLength: 20),
                        MasterAuthBy = c.String(maxLength: 20),
                        MasterAuthOn = c.DateTime(precision: 0),
                        MasterChkSts = c.Boolean(nullable: false),
                        MasterEntryStatus = c.String(maxLength: 20),
                        MasterEntryBy = c.String(maxLength: 20),
                        MasterEntryOn = c.DateTime(precision: 0),
                        MasterModifiedStatus = c.String(maxLength: 20),
                        MasterModifiedBy = c.String(maxLength: 20),
                        MasterModifiedOn = c.DateTime(precision: 0),
                        MasterAIStockFromDate = c.DateTime(precision: 0),
                        MasterAIStockToDate = c.DateTime(precision: 0),
                        LykPayableOrReceivable = c.String(),
                        LykBrkProHeadID = c.String(),
                        LykBrkProSubHeadID = c.String(),
                        LykBrkProNature = c.Int(),
                        CCID = c.Int(),
                        LocId = c.Int(),
                        DEPProvHeadID = c.String(),
                        DEPProvSubHID = c.String(),
                        DEPProvNature = c.Int(),
                    })
                .PrimaryKey(t => t.MasterAIStockDID);
            
            // The log table repeats the header's columns with the same types and limits. It then
            // adds SchemeMasterID, Migr_ID and Client_MAIStockID as non-null integers with no
            // declared default, so an insert that leaves them out fails. Its key is also an
            // identity column, which generates a new value for each log row. Because of that, a
            // header row's MasterAIStockID cannot be carried into this key by an ordinary insert.
            CreateTable(
                "dbo.TBL_BO_FK_INTEREST_LOG",
                c => new
                    {
                        MasterAIStockID = c.Int(nullable: false, identity: true),
                        OrgID = c.String(maxLength: 40),
                        CompID = c.String(maxLength: 20),
                        DivID = c.String(maxLength: 20),
                        MasterAIStockFromDate = c.DateTime(precision: 0),
                        MasterAIStockToDate = c.DateTime(precision: 0),
                        MasterCustCategoryID = c.Int(),
                        AIStockCode = c.String(maxLength: 50),
                        AIStockName = c.String(maxLength: 200),
                        NewStockCode = c.String(),
                        ItemHeadId = c.String(),
                        SubHeadId = c.String(),
                        Nature = c.Int(),
                        YLYDepOption = c.Int(),
                        HideYLYDep = c.String(),
                        MasterDispName = c.String(maxLength: 50),
                        MasterModeId = c.Int(),
                        MasterDisplayAs = c.Int(),
                        MasterType = c.Int(nullable: false),
                        MasterGroup = c.Int(nullable: false),
                        MasterAuthStatus = c.String(maxLength: 20),
                        MasterAuthBy = c.String(maxLength: 20),
                        MasterAuthOn = c.DateTime(precision: 0),
                        MasterChkSts = c.Boolean(nullable: false),
                        MasterEntryStatus = c.String(maxLength: 20),
                        MasterEntryBy = c.String(maxLength: 20),
                        MasterEntryOn = c.DateTime(precision: 0),
                        MasterModifiedStatus = c.String(maxLength: 20),
                        MasterModifiedBy = c.String(maxLength: 20),
                        MasterModifiedOn = c.DateTime(precision: 0),
                        LykPayableOrReceivable = c.String(maxLength: 5),
                        LykBrkProAccCd = c.String(maxLength: 50),
                        LykBrkProvHeadID = c.String(),
                        LykBrkProvSubHId = c.String(),
                        LykBrkProvNature = c.Int(),
                        CCID = c.Int(),
                        LocId = c.Int(),
                        DEPProvHeadID = c.String(),
                        DEPProvSubHID = c.String(),
                        DEPProvNature = c.Int(),
                        CustomerCatType = c.String(maxLength: 1),
                        SchemeMasterID = c.Int(nullable: false),
                        Migr_ID = c.Int(nullable: false),
                        Client_MAIStockID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MasterAIStockID);
            
        }
        
        /// <summary>
        /// Runs when the database is rolled back to before this migration. Dropping the tables
        /// deletes all rows stored in them, so a rollback is not reversible for data.
        /// </summary>
        public override void Down()
        {
            // Tables are dropped in the reverse of their creation order: log first, then detail,
            // then header. With no foreign keys declared, nothing here forces this order, but
            // keeping the mirror image means any later constraint from detail or log to the header
            // would still drop cleanly.
            DropTable("dbo.TBL_BO_FK_INTEREST_LOG");
            DropTable("dbo.TBL_BO_FK_INTEREST_D");
            // The header goes last because the detail and log tables are the ones whose columns
            // refer to its key by value.
            DropTable("dbo.TBL_BO_FK_INTEREST");
        }
    }
}
