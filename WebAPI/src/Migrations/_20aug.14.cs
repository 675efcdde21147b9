/*
 * Creates seven vendor-related tables through Entity Framework 6 migration calls: vendor details,
 * financial, legal, payment, notes, contracts and documents. Up runs the CreateTable calls in
 * order, and each call declares only a primary key, so no foreign keys, indexes or relations
 * between the tables are set up. The class is partial, and its migration Id and target model come
 * from the metadata half declared alongside it, which the migrator uses to record this step in its
 * history table. Down refuses to run, so this migration can be applied but not rolled back.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated up past this step. Each table's key column is
        /// declared identity, so the database, not the caller, assigns the key on insert.
        /// </summary>
        public override void Up()
        {
            // vendorCompanyId here, and in most of the later tables, is a plain int column that
            // links rows by value only, and nothing in this migration checks that it matches an
            // existing company. String columns declared without maxLength or nullable get no
            // length limit set and accept null.
            CreateTable(
                "dbo.vendorDetails",
                c => new
                    {
                        vendorDetailId = c.Int(nullable: false, identity: true),
                        website = c.String(),
                        firstName = c.Int(nullable: false),
                        lastName = c.Int(nullable: false),
                        email = c.String(),
                        accountType = c.Int(nullable: false),
                        branch = c.Int(nullable: false),
                        employeeNo = c.Int(nullable: false),
                        chiefEmpNo = c.Int(nullable: false),
                        vendorCompanyId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.vendorDetailId);
            
            // Decimal columns use precision 18 and scale 3, so the largest storable value is
            // 999,999,999,999,999.999, with fifteen digits before the point and three after, and a
            // value such as 12.3456 is kept to three places. Every column in this table is
            // non-nullable, so each insert must supply all of them.
            CreateTable(
                "dbo.vendorFinancialInfo",
                c => new
                    {
                        vendorFinancialInfoId = c.Int(nullable: false, identity: true),
                        serialNo = c.Int(nullable: false),
                        bankChequeValue = c.Decimal(nullable: false, precision: 18, scale: 3),
                        effectivedate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        bankName = c.Int(nullable: false),
                        foreignAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        discount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        netAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        customInternationalFees = c.Int(nullable: false),
                        commission = c.Int(nullable: false),
                        zakahAmount = c.Int(nullable: false),
                        coveringAmount = c.Int(nullable: false),
                        explanation = c.Int(nullable: false),
                        vendorCompanyId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.vendorFinancialInfoId);
            
            // Every text column here is declared nullable: false, so inserting a row with any of
            // them null fails at the database.
            CreateTable(
                "dbo.vendorLegalInfos",
                c => new
                    {
                        vendorLegalInfoId = c.Int(nullable: false, identity: true),
                        registeredCompany = c.String(nullable: false),
                        registeredNo = c.String(nullable: false),
                        firstIdentityReal = c.String(nullable: false),
                        partner = c.String(nullable: false),
                        signatoryAuthority = c.String(nullable: false),
                        saudiIdentityNo = c.String(nullable: false),
                        issueSource = c.String(nullable: false),
                        dateExipiry = c.String(nullable: false),
                        vendorCompanyId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.vendorLegalInfoId);
            
            // Unlike the previous tables, the int columns here other than the key accept null,
            // vendorCompanyId included, while every decimal amount stays required.
            CreateTable(
                "dbo.vendorPaymentInfo",
                c => new
                    {
                        vendorPaymentInfoId = c.Int(nullable: false, identity: true),
                        serialNo = c.Int(),
                        bankName = c.String(),
                        paymentType = c.Int(),
                        amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        foreignAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        exchangeRate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        discount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        vatAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        netAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        totalAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        currencyId = c.Int(),
                        commission = c.Int(),
                        zakahAmount = c.Int(),
                        coveringAmount = c.Int(),
                        vendorCompanyId = c.Int(),
                    })
                .PrimaryKey(t => t.vendorPaymentInfoId);
            
            // Notes carry no vendorCompanyId, so nothing in this table ties a note to a vendor.
            CreateTable(
                "dbo.vendorNotes",
                c => new
                    {
                        vendorNoteId = c.Int(nullable: false, identity: true),
                        note = c.String(),
                        createdDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.vendorNoteId);
            
            // Contracts also have no vendorCompanyId column. contractValue, paidAmount and
            // remainingAmount are stored independently, with no computed column or constraint
            // relating them.
            CreateTable(
                "dbo.vendorContracts",
                c => new
                    {
                        vendorContractId = c.Int(nullable: false, identity: true),
                        contractNo = c.String(),
                        title = c.String(),
                        description = c.String(),
                        currency = c.String(),
                        contractValue = c.Decimal(nullable: false, precision: 18, scale: 3),
                        paidAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        remainingAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        paymentTerms = c.String(),
                        status = c.String(),
                        isActive = c.Boolean(nullable: false),
                        remarks = c.String(),
                        contractDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.vendorContractId);
            
            // Documents hold only a key, a name and a vendor company id.
            CreateTable(
                "dbo.vendorDocuments",
                c => new
                    {
                        vendorDocumentId = c.Int(nullable: false, identity: true),
                        documentName = c.String(),
                        vendorCompanyId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.vendorDocumentId);
            
        }
        
        /// <summary>
        /// Called when migrating to a target that is earlier than this migration.
        /// </summary>
        public override void Down()
        {
            // Throwing here makes any downgrade that reaches this step fail with this exception,
            // so the migrator does not remove the seven tables created by Up.
            throw new NotSupportedException("This migration cannot be reverted.");
        }
    }
}
