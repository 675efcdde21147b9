/*
 * Moves the database schema forward by creating two bank-transaction tables and changing
 * nullability and length on columns of four existing tables, and moves it back again. Entity
 * Framework runs Up when it applies the migration and Down when it rolls it back, and the
 * identifier and target model come from the IMigrationMetadata half of this partial class. Down
 * undoes Up's steps in roughly reverse order: it restores each altered column to its previous
 * definition before dropping the new tables.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Builds the new schema in three stages: it creates the two tables, alters the
        /// Cash_Deposit and Cash_Withdrawal columns, and changes the audit columns on
        /// ChecqueDetails and GeneralLedgers.
        /// </summary>
        public override void Up()
        {
            // Id is an identity primary key, so the database assigns it on insert. AccountId is a
            // plain required int with no foreign key or index declared here. Every money column is
            // decimal(18,3): 18 digits in total with 3 after the point, so the largest value is
            // 999,999,999,999,999.999. Strings without a maxLength are unbounded, except CheckNo,
            // which is capped at 20 characters.
            CreateTable(
                "dbo.BankTransactions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        AccountId = c.Int(nullable: false),
                        Created_By = c.Int(),
                        Bank = c.String(),
                        BranchCode = c.String(),
                        AccountName = c.String(),
                        TransactionType = c.Int(nullable: false),
                        AcountNumber = c.String(),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Withdrawal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Balanace = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreditAcount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DebitAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OpeningBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ClosingBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Narration = c.String(),
                        Charges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Tax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Commission = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PaidAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DueAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Mobile = c.String(),
                        Remarks = c.String(),
                        Reference = c.String(),
                        CheckNo = c.String(maxLength: 20),
                        TotalAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Created_Date = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Uses the same column list, types and key as BankTransactions, so the two tables have
            // the same shape. A change to one table's columns must be copied here by hand, or the
            // two tables will differ.
            CreateTable(
                "dbo.BankTransactionHistories",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        AccountId = c.Int(nullable: false),
                        Created_By = c.Int(),
                        Bank = c.String(),
                        BranchCode = c.String(),
                        AccountName = c.String(),
                        TransactionType = c.Int(nullable: false),
                        AcountNumber = c.String(),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Withdrawal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Balanace = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CreditAcount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DebitAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OpeningBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ClosingBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Narration = c.String(),
                        Charges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Tax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Commission = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PaidAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DueAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Mobile = c.String(),
                        Remarks = c.String(),
                        Reference = c.String(),
                        CheckNo = c.String(maxLength: 20),
                        TotalAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Created_Date = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Down turns these string columns back into nullable columns, so Up makes Bank,
            // BranchCode, AccountName and AcountNumber required on Cash_Deposit.
            AlterColumn("dbo.Cash_Deposit", "Bank", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Deposit", "BranchCode", c => c.String(nullable: false));
            // These decimal columns were nullable before this migration. Here they become NOT NULL
            // and keep precision 18 and scale 3.
            AlterColumn("dbo.Cash_Deposit", "Amount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "Withdrawal", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "Balanace", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "AccountName", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Deposit", "AcountNumber", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Deposit", "CreditAcount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Does the opposite of the columns above: the audit ids change from required int to
            // nullable int, so rows can be saved without a creator or updater.
            AlterColumn("dbo.Cash_Deposit", "Created_By", c => c.Int());
            AlterColumn("dbo.Cash_Deposit", "Updated_By", c => c.Int());
            // CheckNo becomes required and shrinks from 50 characters, the length Down restores,
            // to 20. Its length now matches CheckNo in the two new tables.
            AlterColumn("dbo.Cash_Deposit", "CheckNo", c => c.String(nullable: false, maxLength: 20));
            // ChecqueDetails gets only the audit-column change. No other column on it is touched.
            AlterColumn("dbo.ChecqueDetails", "Created_By", c => c.Int());
            AlterColumn("dbo.ChecqueDetails", "Updated_By", c => c.Int());
            // Debit_Inc_RefNo goes from an unbounded string to at most 20 characters and stays
            // nullable.
            AlterColumn("dbo.GeneralLedgers", "Debit_Inc_RefNo", c => c.String(maxLength: 20));
            AlterColumn("dbo.GeneralLedgers", "Created_By", c => c.Int());
            AlterColumn("dbo.GeneralLedgers", "Updated_By", c => c.Int());
            // Cash_Withdrawal gets the same required-column changes as Cash_Deposit, except that
            // CheckNo is not altered on this table.
            AlterColumn("dbo.Cash_Withdrawal", "Bank", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "BranchCode", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "Amount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "Withdrawal", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "Balanace", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "AccountName", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "AcountNumber", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "CreditAcount", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Mobile becomes required only on Cash_Withdrawal. This migration does not alter
            // Cash_Deposit's Mobile column.
            AlterColumn("dbo.Cash_Withdrawal", "Mobile", c => c.String(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "Created_By", c => c.Int());
            AlterColumn("dbo.Cash_Withdrawal", "Updated_By", c => c.Int());
        }
        
        /// <summary>
        /// Reverses Up so the schema returns to the state of the previous migration. Each
        /// AlterColumn here restates the full old definition, because AlterColumn replaces the
        /// column definition rather than patching one attribute.
        /// </summary>
        public override void Down()
        {
            // On every table that Up changed, the audit ids become required int again.
            AlterColumn("dbo.Cash_Withdrawal", "Updated_By", c => c.Int(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "Created_By", c => c.Int(nullable: false));
            AlterColumn("dbo.Cash_Withdrawal", "Mobile", c => c.String());
            // A decimal with no nullable argument is nullable by default. This line therefore
            // removes the NOT NULL that Up added while keeping precision 18 and scale 3.
            AlterColumn("dbo.Cash_Withdrawal", "CreditAcount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "AcountNumber", c => c.String());
            AlterColumn("dbo.Cash_Withdrawal", "AccountName", c => c.String());
            AlterColumn("dbo.Cash_Withdrawal", "Balanace", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "Withdrawal", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "Amount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Withdrawal", "BranchCode", c => c.String());
            AlterColumn("dbo.Cash_Withdrawal", "Bank", c => c.String());
            AlterColumn("dbo.GeneralLedgers", "Updated_By", c => c.Int(nullable: false));
            AlterColumn("dbo.GeneralLedgers", "Created_By", c => c.Int(nullable: false));
            AlterColumn("dbo.GeneralLedgers", "Debit_Inc_RefNo", c => c.String());
            AlterColumn("dbo.ChecqueDetails", "Updated_By", c => c.Int(nullable: false));
            AlterColumn("dbo.ChecqueDetails", "Created_By", c => c.Int(nullable: false));
            // The 50-character limit is restored. Down sets no nullable argument here, so CheckNo
            // becomes optional again.
            AlterColumn("dbo.Cash_Deposit", "CheckNo", c => c.String(maxLength: 50));
            AlterColumn("dbo.Cash_Deposit", "Updated_By", c => c.Int(nullable: false));
            AlterColumn("dbo.Cash_Deposit", "Created_By", c => c.Int(nullable: false));
            AlterColumn("dbo.Cash_Deposit", "CreditAcount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "AcountNumber", c => c.String());
            AlterColumn("dbo.Cash_Deposit", "AccountName", c => c.String());
            AlterColumn("dbo.Cash_Deposit", "Balanace", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "Withdrawal", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "Amount", c => c.Decimal(precision: 18, scale: 3));
            AlterColumn("dbo.Cash_Deposit", "BranchCode", c => c.String());
            AlterColumn("dbo.Cash_Deposit", "Bank", c => c.String());
            // The tables are dropped last, after all column changes are reverted. Neither table
            // has a foreign key, so the order of the two drops does not matter.
            DropTable("dbo.BankTransactionHistories");
            DropTable("dbo.BankTransactions");
        }
    }
}
