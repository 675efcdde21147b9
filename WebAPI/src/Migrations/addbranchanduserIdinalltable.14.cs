/*
 * Adds BranchId and UserId integer columns to six tables: CustomerBill, ManufacturerBill,
 * PartyBank, PartyTransaction, PersonChequeInfo and VoucherInformation. Entity Framework runs Up
 * when migrating forward and Down when rolling back, so the two methods must stay mirror images.
 */
namespace WebAPI.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        public override void Up()
        {
            // c.Int() with no nullable:false makes each column nullable, so existing rows get NULL
            // and no default value is needed.
            AddColumn("dbo.CustomerBill", "BranchId", c => c.Int());
            AddColumn("dbo.CustomerBill", "UserId", c => c.Int());
            AddColumn("dbo.ManufacturerBill", "BranchId", c => c.Int());
            AddColumn("dbo.ManufacturerBill", "UserId", c => c.Int());
            AddColumn("dbo.PartyBank", "BranchId", c => c.Int());
            AddColumn("dbo.PartyBank", "UserId", c => c.Int());
            AddColumn("dbo.PartyTransaction", "BranchId", c => c.Int());
            AddColumn("dbo.PartyTransaction", "UserId", c => c.Int());
            AddColumn("dbo.PersonChequeInfo", "BranchId", c => c.Int());
            AddColumn("dbo.PersonChequeInfo", "UserId", c => c.Int());
            AddColumn("dbo.VoucherInformation", "BranchId", c => c.Int());
            AddColumn("dbo.VoucherInformation", "UserId", c => c.Int());
        }
        
        public override void Down()
        {
            // Drops the same twelve columns in reverse order of Up; any values stored in them are
            // lost on rollback.
            DropColumn("dbo.VoucherInformation", "UserId");
            DropColumn("dbo.VoucherInformation", "BranchId");
            DropColumn("dbo.PersonChequeInfo", "UserId");
            DropColumn("dbo.PersonChequeInfo", "BranchId");
            DropColumn("dbo.PartyTransaction", "UserId");
            DropColumn("dbo.PartyTransaction", "BranchId");
            DropColumn("dbo.PartyBank", "UserId");
            DropColumn("dbo.PartyBank", "BranchId");
            DropColumn("dbo.ManufacturerBill", "UserId");
            DropColumn("dbo.ManufacturerBill", "BranchId");
            DropColumn("dbo.CustomerBill", "UserId");
            DropColumn("dbo.CustomerBill", "BranchId");
        }
    }
}
