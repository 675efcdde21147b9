/*
 * Reverses the VAT schema change: drops the vat and Extra columns from Sales, Purchases and
 * Orders, and resets Sales.PreviousGold to a non-nullable decimal. It then always throws, so
 * rolling back through Down does not complete.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VatOman : DbMigration
    {
        public override void Down()
        {
            // Precision 18 with scale 3 allows 15 integer digits and 3 decimal places.
            AlterColumn("dbo.Sales", "PreviousGold", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            DropColumn("dbo.Sales", "Extra");
            DropColumn("dbo.Sales", "vat");
            DropColumn("dbo.Purchases", "Extra");
            DropColumn("dbo.Purchases", "vat");
            DropColumn("dbo.Orders", "Extra");
            DropColumn("dbo.Orders", "vat");
            
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
