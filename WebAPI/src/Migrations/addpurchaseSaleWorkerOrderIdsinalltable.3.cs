/*
 * An Entity Framework 6 code-first migration that adds three link tables and a pair of stored
 * procedures for the JOB_ORDER table. Up builds tables that join JobOrders to PurchaseOrders,
 * SaleOrders and WorkerOrders, then defines insert and update procedures that write every
 * JOB_ORDER column from named parameters. Down removes these objects, with the procedures first
 * and then each table's foreign keys, indexes and the table itself. The class is partial, so its
 * migration Id and target model come from the metadata half of the same class.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward. The three tables come before the procedures,
        /// but the procedures only touch JOB_ORDER, so no step depends on the one before.
        /// </summary>
        public override void Up()
        {
            // Each row links one JobOrder to one PurchaseOrder through its own identity Id. The
            // pair of columns has no unique constraint, so the same pair can be stored more than
            // once. Both keys are required and cascade on delete, so removing either parent row
            // also removes its link rows. Each foreign key column gets its own index, which serves
            // lookups from either side.
            CreateTable(
                "dbo.JobOrderPurchaseOrders",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PurchaseOrderId = c.Int(nullable: false),
                        JobOrderId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.JobOrders", t => t.JobOrderId, cascadeDelete: true)
                .ForeignKey("dbo.PurchaseOrders", t => t.PurchaseOrderId, cascadeDelete: true)
                .Index(t => t.PurchaseOrderId)
                .Index(t => t.JobOrderId);
            
            // Same shape as the purchase link table, with SaleOrderId in place of PurchaseOrderId.
            // Deleting a JobOrder or a SaleOrder removes the matching link rows through the
            // cascade.
            CreateTable(
                "dbo.JobOrderSaleOrders",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SaleOrderId = c.Int(nullable: false),
                        JobOrderId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.JobOrders", t => t.JobOrderId, cascadeDelete: true)
                .ForeignKey("dbo.SaleOrders", t => t.SaleOrderId, cascadeDelete: true)
                .Index(t => t.SaleOrderId)
                .Index(t => t.JobOrderId);
            
            // Same shape again, for WorkerOrders. All three link tables point at dbo.JobOrders,
            // while the procedures below write to dbo.JOB_ORDER.
            CreateTable(
                "dbo.JobOrderWorkerOrders",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        WorkerOrderId = c.Int(nullable: false),
                        JobOrderId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.JobOrders", t => t.JobOrderId, cascadeDelete: true)
                .ForeignKey("dbo.WorkerOrders", t => t.WorkerOrderId, cascadeDelete: true)
                .Index(t => t.WorkerOrderId)
                .Index(t => t.JobOrderId);
            
            // The parameters named PurchaseOrderIds, SaleOrderIds and WorkerOrderIds are bigint
            // but fill the singular PurchaseOrderId, SaleOrderId and WorkerOrderId columns. After
            // the insert, the body reads the new key with scope_identity(), which is limited to
            // this scope, and only does so when @@ROWCOUNT shows the insert added a row. It then
            // returns that row as a result set, so the caller gets the new ID and the stored
            // values in one call. ProcessTaxPercent keeps two decimal places, as in 18.00, while
            // the other money and measure parameters keep three, as in 1250.750.
            CreateStoredProcedure(
                "dbo.JOB_ORDERInsert",
                p => new
                    {
                        PurchaseOrderIds = p.Long(),
                        SaleOrderIds = p.Long(),
                        WorkerOrderIds = p.Long(),
                        SaleOrderNo = p.Int(),
                        Order_Ref = p.String(),
                        ProductName = p.String(),
                        Quantity = p.Int(),
                        Weight = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        FixedCosting = p.Decimal(precision: 18, scale: 3),
                        SizeQty = p.Decimal(precision: 18, scale: 3),
                        ProductCost = p.Decimal(precision: 18, scale: 3),
                        CaratingCost = p.Decimal(precision: 18, scale: 3),
                        StoneName = p.String(),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        NoOfStone = p.Int(),
                        PolishColourName = p.String(),
                        ColourName = p.String(),
                        JobOrder_Ref = p.String(),
                        ProcessName = p.String(),
                        ProcessCost = p.Decimal(precision: 18, scale: 3),
                        ProcessTaxPercent = p.Decimal(precision: 18, scale: 2),
                        TaxAmount = p.Decimal(precision: 18, scale: 3),
                        AccountName = p.String(),
                        StockPurchasePrice = p.Decimal(precision: 18, scale: 3),
                        StockSalePrice = p.Decimal(precision: 18, scale: 3),
                        StockCostPrice = p.Decimal(precision: 18, scale: 3),
                        TermAndCondition = p.String(),
                        Vendor_Ref_No = p.String(),
                    },
                body:
                    @"INSERT [dbo].[JOB_ORDER]([PurchaseOrderId], [SaleOrderId], [WorkerOrderId], [SaleOrderNo], [Order_Ref], [ProductName], [Quantity], [Weight], [Rate], [Amount], [FixedCosting], [SizeQty], [ProductCost], [CaratingCost], [StoneName], [StonePrice], [NoOfStone], [PolishColourName], [ColourName], [JobOrder_Ref], [ProcessName], [ProcessCost], [ProcessTaxPercent], [TaxAmount], [AccountName], [StockPurchasePrice], [StockSalePrice], [StockCostPrice], [TermAndCondition], [Vendor_Ref_No])
                      VALUES (@PurchaseOrderIds, @SaleOrderIds, @WorkerOrderIds, @SaleOrderNo, @Order_Ref, @ProductName, @Quantity, @Weight, @Rate, @Amount, @FixedCosting, @SizeQty, @ProductCost, @CaratingCost, @StoneName, @StonePrice, @NoOfStone, @PolishColourName, @ColourName, @JobOrder_Ref, @ProcessName, @ProcessCost, @ProcessTaxPercent, @TaxAmount, @AccountName, @StockPurchasePrice, @StockSalePrice, @StockCostPrice, @TermAndCondition, @Vendor_Ref_No)
                      
                      DECLARE @ID int
                      SELECT @ID = [ID]
                      FROM [dbo].[JOB_ORDER]
                      WHERE @@ROWCOUNT > 0 AND [ID] = scope_identity()
                      
                      SELECT t0.[ID], t0.[PurchaseOrderId], t0.[SaleOrderId], t0.[WorkerOrderId], t0.[SaleOrderNo], t0.[Order_Ref], t0.[ProductName], t0.[Quantity], t0.[Weight], t0.[Rate], t0.[Amount], t0.[FixedCosting], t0.[SizeQty], t0.[ProductCost], t0.[CaratingCost], t0.[StoneName], t0.[StonePrice], t0.[NoOfStone], t0.[PolishColourName], t0.[ColourName], t0.[JobOrder_Ref], t0.[ProcessName], t0.[ProcessCost], t0.[ProcessTaxPercent], t0.[TaxAmount], t0.[AccountName], t0.[StockPurchasePrice], t0.[StockSalePrice], t0.[StockCostPrice], t0.[TermAndCondition], t0.[Vendor_Ref_No]
                      FROM [dbo].[JOB_ORDER] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[ID] = @ID"
            );
            
            // Overwrites every column of the row whose ID equals @ID. Any column the caller leaves
            // out would be set to the parameter's value rather than kept, so callers must send the
            // full row. If no row has that ID, nothing changes and no error is raised. Unlike the
            // insert procedure, it returns no result set.
            CreateStoredProcedure(
                "dbo.JOB_ORDERUpdate",
                p => new
                    {
                        ID = p.Int(),
                        PurchaseOrderIds = p.Long(),
                        SaleOrderIds = p.Long(),
                        WorkerOrderIds = p.Long(),
                        SaleOrderNo = p.Int(),
                        Order_Ref = p.String(),
                        ProductName = p.String(),
                        Quantity = p.Int(),
                        Weight = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        FixedCosting = p.Decimal(precision: 18, scale: 3),
                        SizeQty = p.Decimal(precision: 18, scale: 3),
                        ProductCost = p.Decimal(precision: 18, scale: 3),
                        CaratingCost = p.Decimal(precision: 18, scale: 3),
                        StoneName = p.String(),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        NoOfStone = p.Int(),
                        PolishColourName = p.String(),
                        ColourName = p.String(),
                        JobOrder_Ref = p.String(),
                        ProcessName = p.String(),
                        ProcessCost = p.Decimal(precision: 18, scale: 3),
                        ProcessTaxPercent = p.Decimal(precision: 18, scale: 2),
                        TaxAmount = p.Decimal(precision: 18, scale: 3),
                        AccountName = p.String(),
                        StockPurchasePrice = p.Decimal(precision: 18, scale: 3),
                        StockSalePrice = p.Decimal(precision: 18, scale: 3),
                        StockCostPrice = p.Decimal(precision: 18, scale: 3),
                        TermAndCondition = p.String(),
                        Vendor_Ref_No = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[JOB_ORDER]
                      SET [PurchaseOrderId] = @PurchaseOrderIds, [SaleOrderId] = @SaleOrderIds, [WorkerOrderId] = @WorkerOrderIds, [SaleOrderNo] = @SaleOrderNo, [Order_Ref] = @Order_Ref, [ProductName] = @ProductName, [Quantity] = @Quantity, [Weight] = @Weight, [Rate] = @Rate, [Amount] = @Amount, [FixedCosting] = @FixedCosting, [SizeQty] = @SizeQty, [ProductCost] = @ProductCost, [CaratingCost] = @CaratingCost, [StoneName] = @StoneName, [StonePrice] = @StonePrice, [NoOfStone] = @NoOfStone, [PolishColourName] = @PolishColourName, [ColourName] = @ColourName, [JobOrder_Ref] = @JobOrder_Ref, [ProcessName] = @ProcessName, [ProcessCost] = @ProcessCost, [ProcessTaxPercent] = @ProcessTaxPercent, [TaxAmount] = @TaxAmount, [AccountName] = @AccountName, [StockPurchasePrice] = @StockPurchasePrice, [StockSalePrice] = @StockSalePrice, [StockCostPrice] = @StockCostPrice, [TermAndCondition] = @TermAndCondition, [Vendor_Ref_No] = @Vendor_Ref_No
                      WHERE ([ID] = @ID)"
            );
            
        }
        
        /// <summary>
        /// Runs when this migration is rolled back, and undoes Up in roughly reverse order.
        /// </summary>
        public override void Down()
        {
            // The procedures go first because nothing else depends on them. Update is dropped
            // before Insert, the reverse of the order they were created.
            DropStoredProcedure("dbo.JOB_ORDERUpdate");
            DropStoredProcedure("dbo.JOB_ORDERInsert");
            // Each table's foreign keys are dropped before its indexes and the table itself, so no
            // constraint still refers to a column when it is removed. Worker links are handled
            // first, then sale, then purchase, which reverses the order the tables were created in
            // Up.
            DropForeignKey("dbo.JobOrderWorkerOrders", "WorkerOrderId", "dbo.WorkerOrders");
            DropForeignKey("dbo.JobOrderWorkerOrders", "JobOrderId", "dbo.JobOrders");
            DropForeignKey("dbo.JobOrderSaleOrders", "SaleOrderId", "dbo.SaleOrders");
            DropForeignKey("dbo.JobOrderSaleOrders", "JobOrderId", "dbo.JobOrders");
            DropForeignKey("dbo.JobOrderPurchaseOrders", "PurchaseOrderId", "dbo.PurchaseOrders");
            DropForeignKey("dbo.JobOrderPurchaseOrders", "JobOrderId", "dbo.JobOrders");
            // The indexes are named by the same column arrays that Up indexed, so each drop
            // matches exactly one index made by that table's Index calls.
            DropIndex("dbo.JobOrderWorkerOrders", new[] { "JobOrderId" });
            DropIndex("dbo.JobOrderWorkerOrders", new[] { "WorkerOrderId" });
            DropIndex("dbo.JobOrderSaleOrders", new[] { "JobOrderId" });
            DropIndex("dbo.JobOrderSaleOrders", new[] { "SaleOrderId" });
            DropIndex("dbo.JobOrderPurchaseOrders", new[] { "JobOrderId" });
            DropIndex("dbo.JobOrderPurchaseOrders", new[] { "PurchaseOrderId" });
            // The tables are dropped last, once their constraints and indexes are gone. Any link
            // rows they still hold are lost, and the JobOrders, PurchaseOrders, SaleOrders and
            // WorkerOrders tables are left as they were.
            DropTable("dbo.JobOrderWorkerOrders");
            DropTable("dbo.JobOrderSaleOrders");
            DropTable("dbo.JobOrderPurchaseOrders");
        }
    }
}
