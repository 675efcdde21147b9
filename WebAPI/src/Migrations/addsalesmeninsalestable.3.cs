/*
 * Entity Framework migration that adds three string columns, each capped at 20 characters, to
 * dbo.Sales in Up and removes the same columns in Down to roll the schema back.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addsalesmeninsalestable : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Sales", "OrderBooker", c => c.String(maxLength: 20));
            AddColumn("dbo.Sales", "Supervisor", c => c.String(maxLength: 20));
            AddColumn("dbo.Sales", "CNIC", c => c.String(maxLength: 20));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.Sales", "CNIC");
            DropColumn("dbo.Sales", "Supervisor");
            DropColumn("dbo.Sales", "OrderBooker");
        }
    }
}
