/*
 * Reverses the migration by restoring integer OrderNo columns on the order tables, making
 * Orders.OrderNo the primary key again, turning Purchases.PurchaseNo back into a string and
 * dropping the OrdersNo, SaleNo and DealingId columns.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration
    {
        public override void Down()
        {
            // OrderNo is added as an identity on Orders, so each existing row gets a value that
            // the new primary key can use.
            AddColumn("dbo.Orders", "OrderNo", c => c.Int(nullable: false, identity: true));
            AddColumn("dbo.OrderDetails", "OrderNo", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetailEditLogs", "OrderNo", c => c.Int(nullable: false));
            AddColumn("dbo.OrderDetailDeleteLogs", "OrderNo", c => c.Int(nullable: false));
            // The current Orders primary key is dropped before any OrdersNo column is removed, and
            // is rebuilt on OrderNo once those drops are done.
            DropPrimaryKey("dbo.Orders");
            AlterColumn("dbo.Purchases", "PurchaseNo", c => c.String());
            DropColumn("dbo.WorkerDealings", "DealingId");
            DropColumn("dbo.Sales", "SaleNo");
            DropColumn("dbo.Orders", "OrdersNo");
            DropColumn("dbo.OrderDetails", "OrdersNo");
            DropColumn("dbo.OrderDetailEditLogs", "OrdersNo");
            DropColumn("dbo.OrderDetailDeleteLogs", "OrdersNo");
            AddPrimaryKey("dbo.Orders", "OrderNo");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
