/*
 * Adds two columns to the FinanceVoucherEntities table, a string and a required int, and removes
 * them again when the migration is rolled back.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.FinanceVoucherEntities", "GeneratedHSNCode", p => p.String());
            AddColumn("dbo.FinanceVoucherEntities", "GeneratedHSNCodeLedgerId", p => p.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.FinanceVoucherEntities", "GeneratedHSNCodeLedgerId");
            DropColumn("dbo.FinanceVoucherEntities", "GeneratedHSNCode");
        }
    }
}
