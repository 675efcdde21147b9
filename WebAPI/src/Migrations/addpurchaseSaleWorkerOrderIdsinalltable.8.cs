/*
 * Links purchase, sale, production and stitching records to their order records by adding integer
 * id columns, and adds number and parent-id columns to the order detail tables. Up adds nineteen
 * columns and Down drops the same nineteen in reverse order, so the two methods must stay in step
 * when a column is added or renamed here. No foreign keys or indexes are created, so the new ids
 * are plain integers with no database constraint.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration
    {
        /// <summary>
        /// Each id column is a non-nullable int with no default value given, so rows already in
        /// these tables get whatever value the SQL generator supplies for an int.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.Purchasedetails", "PurchaseOrderdetailsId", c => c.Int(nullable: false));
            AddColumn("dbo.Purchasedetailssizes", "PurchaseOrderDetailSizesId", c => c.Int(nullable: false));
            AddColumn("dbo.Purchaseheaders", "PurchaseOrderHeaderId", c => c.Int(nullable: false));
            AddColumn("dbo.Productionshadesdetails", "SaleOrderdetailsId", c => c.Int(nullable: false));
            // This table receives two ids, one for the order detail and one for the order detail
            // size, and Down drops both.
            AddColumn("dbo.Productionshadessizedetails", "SaleOrderdetailsId", c => c.Int(nullable: false));
            AddColumn("dbo.Productionshadessizedetails", "SaleOrderDetailSizesId", c => c.Int(nullable: false));
            AddColumn("dbo.Productionchallanheaders", "SaleOrderHeaderId", c => c.Int(nullable: false));
            AddColumn("dbo.Saledetails", "SaleOrderdetailsId", c => c.Int(nullable: false));
            AddColumn("dbo.Saledetailssizes", "SaleOrderdetailssizesId", c => c.Int(nullable: false));
            AddColumn("dbo.Saleheaders", "SaleOrderHeaderId", c => c.Int(nullable: false));
            AddColumn("dbo.Stitchingissueheaders", "WorkerOrderHeaderId", c => c.Int(nullable: false));
            AddColumn("dbo.Stitchingrecieptdetails", "WorkerOrderdetailsId", c => c.Int(nullable: false));
            AddColumn("dbo.Stitchingrecieptdetailssizes", "WorkerOrderdetailssizesId", c => c.Int(nullable: false));
            AddColumn("dbo.Stitchingrecieptheaders", "WorkerOrderHeaderId", c => c.Int(nullable: false));
            AddColumn("dbo.Stitchingwastageheaders", "WorkerOrderHeaderId", c => c.Int(nullable: false));
            // The string columns have no nullable argument and give only the store type, so they
            // take the string column's default nullability with nvarchar(max) storage.
            AddColumn("dbo.Purchaseorderdetails", "PONumber", c => c.String(storeType: "nvarchar(max)"));
            AddColumn("dbo.Purchaseorderdetailssizes", "PurchaseOrderDetailId", c => c.Int(nullable: false));
            AddColumn("dbo.Salesorderdetails", "SONumber", c => c.String(storeType: "nvarchar(max)"));
            AddColumn("dbo.Salesorderdetailssizes", "SalesOrderDetailId", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Column names must match Up's exact spelling and casing, which mixes forms such as
        /// "Orderdetails" and "OrderDetail", or the drop will not find the column.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Salesorderdetailssizes", "SalesOrderDetailId");
            DropColumn("dbo.Salesorderdetails", "SONumber");
            DropColumn("dbo.Purchaseorderdetailssizes", "PurchaseOrderDetailId");
            DropColumn("dbo.Purchaseorderdetails", "PONumber");
            DropColumn("dbo.Stitchingwastageheaders", "WorkerOrderHeaderId");
            DropColumn("dbo.Stitchingrecieptheaders", "WorkerOrderHeaderId");
            DropColumn("dbo.Stitchingrecieptdetailssizes", "WorkerOrderdetailssizesId");
            DropColumn("dbo.Stitchingrecieptdetails", "WorkerOrderdetailsId");
            DropColumn("dbo.Stitchingissueheaders", "WorkerOrderHeaderId");
            DropColumn("dbo.Saleheaders", "SaleOrderHeaderId");
            DropColumn("dbo.Saledetailssizes", "SaleOrderdetailssizesId");
            DropColumn("dbo.Saledetails", "SaleOrderdetailsId");
            DropColumn("dbo.Productionchallanheaders", "SaleOrderHeaderId");
            DropColumn("dbo.Productionshadessizedetails", "SaleOrderDetailSizesId");
            DropColumn("dbo.Productionshadessizedetails", "SaleOrderdetailsId");
            DropColumn("dbo.Productionshadesdetails", "SaleOrderdetailsId");
            DropColumn("dbo.Purchaseheaders", "PurchaseOrderHeaderId");
            DropColumn("dbo.Purchasedetailssizes", "PurchaseOrderDetailSizesId");
            DropColumn("dbo.Purchasedetails", "PurchaseOrderdetailsId");
        }
    }
}
