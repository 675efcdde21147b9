/*
 * Adds two nullable columns to a set of existing dbo tables through Entity Framework 6 code-first
 * migrations, and removes them again on rollback: BranchID as a 64-bit integer and UserID as a
 * 32-bit integer. The migrations runner calls Up when the database moves forward past this
 * migration and Down when it moves back below it. The two methods share no state. Down drops
 * exactly the columns Up adds, in reverse order, so the pair leaves the schema as it was.
 * tbl_UserAccount is the one table that receives BranchID alone.
 */
namespace WebAPI.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Each AddColumn only queues an operation. After Up returns, the migrations runner turns
        /// the queued list into ALTER TABLE statements for the target provider, in the order
        /// written here. No column passes nullable: false or a default value, so every new column
        /// is created nullable and existing rows get NULL in it. Making these columns required
        /// later would need a default or a data backfill first.
        /// </summary>
        public override void Up()
        {
            // c.Long() maps to a bigint column on SQL Server, while UserID below uses c.Int().
            // Entity properties mapped to these columns need matching nullable types, such as
            // long? for BranchID and int? for UserID, or reading a NULL row fails.
            AddColumn("dbo.tbl_addClientEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addClientEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_AddKitchenEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_AddKitchenEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_addPaxEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addPaxEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_addRackEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addRackEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_addtaxEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addtaxEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_addUnitEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addUnitEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_addWarehouseEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_addWarehouseEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_BillLedgerEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_BillLedgerEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_attributeEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_attributeEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CategoryEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CategoryEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CompanyEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CompanyEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CompositEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CompositEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CustomerEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CustomerEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CustomerKeyEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CustomerKeyEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_CustomertypeEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_CustomertypeEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_ExpenceLedgerEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_ExpenceLedgerEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_ItemEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_ItemEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_menu_Items_Entry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_menu_Items_Entry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_NewSales", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_NewSales", "UserID", c => c.Int());
            AddColumn("dbo.tbl_Outlet_Entry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_Outlet_Entry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_POS_order", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_POS_order", "UserID", c => c.Int());
            AddColumn("dbo.tbl_PurchaseEntryRaw", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_PurchaseEntryRaw", "UserID", c => c.Int());
            AddColumn("dbo.tbl_RecieptEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_RecieptEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_stock_rawmaterial", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_stock_rawmaterial", "UserID", c => c.Int());
            AddColumn("dbo.tbl_SupplierEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_SupplierEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_SystemSettingEntry", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_SystemSettingEntry", "UserID", c => c.Int());
            AddColumn("dbo.tbl_tables_order", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_tables_order", "UserID", c => c.Int());
            AddColumn("dbo.tbl_temp_closingstock", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_temp_closingstock", "UserID", c => c.Int());
            // tbl_UserAccount gets only BranchID and no UserID column, so Down likewise drops only
            // BranchID from this table. Adding or removing a column here means changing both
            // methods in step.
            AddColumn("dbo.tbl_UserAccount", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_VendorItem", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_VendorItem", "UserID", c => c.Int());
            AddColumn("dbo.tbl_Web_Order", "BranchID", c => c.Long());
            AddColumn("dbo.tbl_Web_Order", "UserID", c => c.Int());
        }
        
        /// <summary>
        /// Runs when the database is migrated to a target earlier than this migration. Dropping a
        /// column discards the branch and user values stored in it, so rolling back and then
        /// reapplying Up leaves every one of these columns NULL again.
        /// </summary>
        public override void Down()
        {
            // Drops start with the last table Up touched and work backwards, with UserID before
            // BranchID for each table, the mirror image of Up. Each DropColumn must name a column
            // that Up created, or the generated ALTER TABLE fails and the downgrade does not
            // complete.
            DropColumn("dbo.tbl_Web_Order", "UserID");
            DropColumn("dbo.tbl_Web_Order", "BranchID");
            DropColumn("dbo.tbl_VendorItem", "UserID");
            DropColumn("dbo.tbl_VendorItem", "BranchID");
            DropColumn("dbo.tbl_UserAccount", "BranchID");
            DropColumn("dbo.tbl_temp_closingstock", "UserID");
            DropColumn("dbo.tbl_temp_closingstock", "BranchID");
            DropColumn("dbo.tbl_tables_order", "UserID");
            DropColumn("dbo.tbl_tables_order", "BranchID");
            DropColumn("dbo.tbl_SystemSettingEntry", "UserID");
            DropColumn("dbo.tbl_SystemSettingEntry", "BranchID");
            DropColumn("dbo.tbl_SupplierEntry", "UserID");
            DropColumn("dbo.tbl_SupplierEntry", "BranchID");
            DropColumn("dbo.tbl_stock_rawmaterial", "UserID");
            DropColumn("dbo.tbl_stock_rawmaterial", "BranchID");
            DropColumn("dbo.tbl_RecieptEntry", "UserID");
            DropColumn("dbo.tbl_RecieptEntry", "BranchID");
            DropColumn("dbo.tbl_PurchaseEntryRaw", "UserID");
            DropColumn("dbo.tbl_PurchaseEntryRaw", "BranchID");
            DropColumn("dbo.tbl_POS_order", "UserID");
            DropColumn("dbo.tbl_POS_order", "BranchID");
            DropColumn("dbo.tbl_Outlet_Entry", "UserID");
            DropColumn("dbo.tbl_Outlet_Entry", "BranchID");
            DropColumn("dbo.tbl_NewSales", "UserID");
            DropColumn("dbo.tbl_NewSales", "BranchID");
            DropColumn("dbo.tbl_menu_Items_Entry", "UserID");
            DropColumn("dbo.tbl_menu_Items_Entry", "BranchID");
            DropColumn("dbo.tbl_ItemEntry", "UserID");
            DropColumn("dbo.tbl_ItemEntry", "BranchID");
            DropColumn("dbo.tbl_ExpenceLedgerEntry", "UserID");
            DropColumn("dbo.tbl_ExpenceLedgerEntry", "BranchID");
            DropColumn("dbo.tbl_CustomertypeEntry", "UserID");
            DropColumn("dbo.tbl_CustomertypeEntry", "BranchID");
            DropColumn("dbo.tbl_CustomerKeyEntry", "UserID");
            DropColumn("dbo.tbl_CustomerKeyEntry", "BranchID");
            DropColumn("dbo.tbl_CustomerEntry", "UserID");
            DropColumn("dbo.tbl_CustomerEntry", "BranchID");
            DropColumn("dbo.tbl_CompositEntry", "UserID");
            DropColumn("dbo.tbl_CompositEntry", "BranchID");
            DropColumn("dbo.tbl_CompanyEntry", "UserID");
            DropColumn("dbo.tbl_CompanyEntry", "BranchID");
            DropColumn("dbo.tbl_CategoryEntry", "UserID");
            DropColumn("dbo.tbl_CategoryEntry", "BranchID");
            DropColumn("dbo.tbl_attributeEntry", "UserID");
            DropColumn("dbo.tbl_attributeEntry", "BranchID");
            DropColumn("dbo.tbl_BillLedgerEntry", "UserID");
            DropColumn("dbo.tbl_BillLedgerEntry", "BranchID");
            DropColumn("dbo.tbl_addWarehouseEntry", "UserID");
            DropColumn("dbo.tbl_addWarehouseEntry", "BranchID");
            DropColumn("dbo.tbl_addUnitEntry", "UserID");
            DropColumn("dbo.tbl_addUnitEntry", "BranchID");
            DropColumn("dbo.tbl_addtaxEntry", "UserID");
            DropColumn("dbo.tbl_addtaxEntry", "BranchID");
            DropColumn("dbo.tbl_addRackEntry", "UserID");
            DropColumn("dbo.tbl_addRackEntry", "BranchID");
            DropColumn("dbo.tbl_addPaxEntry", "UserID");
            DropColumn("dbo.tbl_addPaxEntry", "BranchID");
            DropColumn("dbo.tbl_AddKitchenEntry", "UserID");
            DropColumn("dbo.tbl_AddKitchenEntry", "BranchID");
            DropColumn("dbo.tbl_addClientEntry", "UserID");
            // This last drop reverses the first AddColumn in Up, after which the listed tables
            // hold the same columns they had before this migration.
            DropColumn("dbo.tbl_addClientEntry", "BranchID");
        }
    }
}
