/*
 * Defines the database changes for this migration, as an Entity Framework 6 DbMigration. Up
 * creates two tables, Repairing and RepairingDetails, and then six stored procedures that insert,
 * update and delete rows in them, one set per table. Down undoes all of this in reverse order,
 * dropping the procedures before the tables. The two tables are linked only by the RepairingId
 * value kept in each detail row, since this migration declares no foreign key or index between
 * them.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class createrepairingtbls : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. Each table is created
        /// before the procedures that name it, so every procedure body refers to a table that
        /// already exists.
        /// </summary>
        public override void Up()
        {
            // Holds one row per repairing. RepairingId is an identity column, so the database
            // assigns it and callers never supply it. Each c.String() column has no length and no
            // nullable flag, so it is a nullable nvarchar(max). The DateTime columns are non-null
            // datetime, so a value left at DateTime's default falls outside that type's range and
            // the insert fails. Each decimal(18,3) column keeps 3 digits after the point and at
            // most 15 before it: 123456789012345.678 fits, but a 16-digit whole part does not.
            CreateTable(
                "dbo.Repairing",
                c => new
                    {
                        RepairingId = c.Int(nullable: false, identity: true),
                        RepairingNo = c.Int(nullable: false),
                        ChildCode = c.String(),
                        CustReceiveSalesMen = c.String(),
                        CustDeliverSalesMen = c.String(),
                        BillBookNo = c.String(),
                        Status = c.String(),
                        CreatedOn = c.DateTime(nullable: false),
                        ReceiveDate = c.DateTime(nullable: false),
                        DeliveryDate = c.DateTime(nullable: false),
                        TotalQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalGoldPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DiscountPerc = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Discount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BillinCash = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CashReceive = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CashPayment = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RemainingCashBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CashBalance = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => t.RepairingId);
            
            // Holds the line items of a repairing, one row each, with their own identity key
            // RepairingDetailId. RepairingId is a required int that points to the parent row only
            // by value, so deleting or renumbering a Repairing row leaves its details unchanged.
            // The strings, dates and decimals follow the same rules as in Repairing.
            CreateTable(
                "dbo.RepairingDetails",
                c => new
                    {
                        RepairingDetailId = c.Int(nullable: false, identity: true),
                        RepairingId = c.Int(nullable: false),
                        LineItemId = c.String(),
                        ItemName = c.String(),
                        WorkerChildCode = c.String(),
                        WorkerReceiveSalesMen = c.String(),
                        CreatedOn = c.DateTime(nullable: false),
                        WorkerReceiveDate = c.DateTime(nullable: false),
                        Status = c.String(),
                        Karat = c.String(),
                        Qty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ReceivedWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RepairWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ItemRate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ItemPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Lacker = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Making = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StoneWeight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StonePrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RepairCharges = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Description = c.String(),
                        GoldRateType = c.String(),
                    })
                .PrimaryKey(t => t.RepairingDetailId);
            
            // Takes every Repairing column except the identity key, inserts one row, and returns
            // the new key as a one-column result set. The first SELECT uses scope_identity() to
            // read the id generated in this scope, so identities made by triggers or other
            // sessions are not picked up. @@ROWCOUNT > 0 limits it to the case where the INSERT
            // really added a row. The second SELECT checks the row count of that first SELECT. If
            // no row was added, @RepairingId stays NULL and the final result set is empty.
            CreateStoredProcedure(
                "dbo.Repairing_Insert",
                p => new
                    {
                        RepairingNo = p.Int(),
                        ChildCode = p.String(),
                        CustReceiveSalesMen = p.String(),
                        CustDeliverSalesMen = p.String(),
                        BillBookNo = p.String(),
                        Status = p.String(),
                        CreatedOn = p.DateTime(),
                        ReceiveDate = p.DateTime(),
                        DeliveryDate = p.DateTime(),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalGoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        BillinCash = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[Repairing]([RepairingNo], [ChildCode], [CustReceiveSalesMen], [CustDeliverSalesMen], [BillBookNo], [Status], [CreatedOn], [ReceiveDate], [DeliveryDate], [TotalQty], [TotalGoldPrice], [TotalPrice], [DiscountPerc], [Discount], [BillinCash], [CashReceive], [CashPayment], [RemainingCashBalance], [CashBalance])
                      VALUES (@RepairingNo, @ChildCode, @CustReceiveSalesMen, @CustDeliverSalesMen, @BillBookNo, @Status, @CreatedOn, @ReceiveDate, @DeliveryDate, @TotalQty, @TotalGoldPrice, @TotalPrice, @DiscountPerc, @Discount, @BillinCash, @CashReceive, @CashPayment, @RemainingCashBalance, @CashBalance)
                      
                      DECLARE @RepairingId int
                      SELECT @RepairingId = [RepairingId]
                      FROM [dbo].[Repairing]
                      WHERE @@ROWCOUNT > 0 AND [RepairingId] = scope_identity()
                      
                      SELECT t0.[RepairingId]
                      FROM [dbo].[Repairing] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[RepairingId] = @RepairingId"
            );
            
            // Overwrites every non-key column of the row whose RepairingId matches. None of the
            // parameters has a default, so each call must pass the full set of values, including
            // ones that did not change. Because RepairingId is the primary key, at most one row is
            // changed, and an unknown id changes nothing and raises no error.
            CreateStoredProcedure(
                "dbo.Repairing_Update",
                p => new
                    {
                        RepairingId = p.Int(),
                        RepairingNo = p.Int(),
                        ChildCode = p.String(),
                        CustReceiveSalesMen = p.String(),
                        CustDeliverSalesMen = p.String(),
                        BillBookNo = p.String(),
                        Status = p.String(),
                        CreatedOn = p.DateTime(),
                        ReceiveDate = p.DateTime(),
                        DeliveryDate = p.DateTime(),
                        TotalQty = p.Decimal(precision: 18, scale: 3),
                        TotalGoldPrice = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        DiscountPerc = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        BillinCash = p.Decimal(precision: 18, scale: 3),
                        CashReceive = p.Decimal(precision: 18, scale: 3),
                        CashPayment = p.Decimal(precision: 18, scale: 3),
                        RemainingCashBalance = p.Decimal(precision: 18, scale: 3),
                        CashBalance = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[Repairing]
                      SET [RepairingNo] = @RepairingNo, [ChildCode] = @ChildCode, [CustReceiveSalesMen] = @CustReceiveSalesMen, [CustDeliverSalesMen] = @CustDeliverSalesMen, [BillBookNo] = @BillBookNo, [Status] = @Status, [CreatedOn] = @CreatedOn, [ReceiveDate] = @ReceiveDate, [DeliveryDate] = @DeliveryDate, [TotalQty] = @TotalQty, [TotalGoldPrice] = @TotalGoldPrice, [TotalPrice] = @TotalPrice, [DiscountPerc] = @DiscountPerc, [Discount] = @Discount, [BillinCash] = @BillinCash, [CashReceive] = @CashReceive, [CashPayment] = @CashPayment, [RemainingCashBalance] = @RemainingCashBalance, [CashBalance] = @CashBalance
                      WHERE ([RepairingId] = @RepairingId)"
            );
            
            // Removes only the Repairing row with the given key. Detail rows that hold the same
            // RepairingId are left in RepairingDetails by this procedure. An id that matches no
            // row deletes nothing.
            CreateStoredProcedure(
                "dbo.Repairing_Delete",
                p => new
                    {
                        RepairingId = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[Repairing]
                      WHERE ([RepairingId] = @RepairingId)"
            );
            
            // Works like Repairing_Insert, but for RepairingDetails: RepairingId is passed in as
            // an ordinary value, and the generated RepairingDetailId is returned through
            // scope_identity() with the same @@ROWCOUNT checks. No check is made that the given
            // RepairingId exists in Repairing, so any int is accepted.
            CreateStoredProcedure(
                "dbo.RepairingDetail_Insert",
                p => new
                    {
                        RepairingId = p.Int(),
                        LineItemId = p.String(),
                        ItemName = p.String(),
                        WorkerChildCode = p.String(),
                        WorkerReceiveSalesMen = p.String(),
                        CreatedOn = p.DateTime(),
                        WorkerReceiveDate = p.DateTime(),
                        Status = p.String(),
                        Karat = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        ReceivedWeight = p.Decimal(precision: 18, scale: 3),
                        RepairWeight = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        Lacker = p.Decimal(precision: 18, scale: 3),
                        Making = p.Decimal(precision: 18, scale: 3),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        RepairCharges = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        GoldRateType = p.String(),
                    },
                body:
                    @"INSERT [dbo].[RepairingDetails]([RepairingId], [LineItemId], [ItemName], [WorkerChildCode], [WorkerReceiveSalesMen], [CreatedOn], [WorkerReceiveDate], [Status], [Karat], [Qty], [ReceivedWeight], [RepairWeight], [ItemRate], [ItemPrice], [Lacker], [Making], [StoneWeight], [StonePrice], [RepairCharges], [TotalPrice], [Description], [GoldRateType])
                      VALUES (@RepairingId, @LineItemId, @ItemName, @WorkerChildCode, @WorkerReceiveSalesMen, @CreatedOn, @WorkerReceiveDate, @Status, @Karat, @Qty, @ReceivedWeight, @RepairWeight, @ItemRate, @ItemPrice, @Lacker, @Making, @StoneWeight, @StonePrice, @RepairCharges, @TotalPrice, @Description, @GoldRateType)
                      
                      DECLARE @RepairingDetailId int
                      SELECT @RepairingDetailId = [RepairingDetailId]
                      FROM [dbo].[RepairingDetails]
                      WHERE @@ROWCOUNT > 0 AND [RepairingDetailId] = scope_identity()
                      
                      SELECT t0.[RepairingDetailId]
                      FROM [dbo].[RepairingDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[RepairingDetailId] = @RepairingDetailId"
            );
            
            // Overwrites every column of the detail row chosen by RepairingDetailId. RepairingId
            // is among the columns set, so passing a different value moves the line to another
            // repairing. All 23 parameters must be given on each call.
            CreateStoredProcedure(
                "dbo.RepairingDetail_Update",
                p => new
                    {
                        RepairingDetailId = p.Int(),
                        RepairingId = p.Int(),
                        LineItemId = p.String(),
                        ItemName = p.String(),
                        WorkerChildCode = p.String(),
                        WorkerReceiveSalesMen = p.String(),
                        CreatedOn = p.DateTime(),
                        WorkerReceiveDate = p.DateTime(),
                        Status = p.String(),
                        Karat = p.String(),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        ReceivedWeight = p.Decimal(precision: 18, scale: 3),
                        RepairWeight = p.Decimal(precision: 18, scale: 3),
                        ItemRate = p.Decimal(precision: 18, scale: 3),
                        ItemPrice = p.Decimal(precision: 18, scale: 3),
                        Lacker = p.Decimal(precision: 18, scale: 3),
                        Making = p.Decimal(precision: 18, scale: 3),
                        StoneWeight = p.Decimal(precision: 18, scale: 3),
                        StonePrice = p.Decimal(precision: 18, scale: 3),
                        RepairCharges = p.Decimal(precision: 18, scale: 3),
                        TotalPrice = p.Decimal(precision: 18, scale: 3),
                        Description = p.String(),
                        GoldRateType = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[RepairingDetails]
                      SET [RepairingId] = @RepairingId, [LineItemId] = @LineItemId, [ItemName] = @ItemName, [WorkerChildCode] = @WorkerChildCode, [WorkerReceiveSalesMen] = @WorkerReceiveSalesMen, [CreatedOn] = @CreatedOn, [WorkerReceiveDate] = @WorkerReceiveDate, [Status] = @Status, [Karat] = @Karat, [Qty] = @Qty, [ReceivedWeight] = @ReceivedWeight, [RepairWeight] = @RepairWeight, [ItemRate] = @ItemRate, [ItemPrice] = @ItemPrice, [Lacker] = @Lacker, [Making] = @Making, [StoneWeight] = @StoneWeight, [StonePrice] = @StonePrice, [RepairCharges] = @RepairCharges, [TotalPrice] = @TotalPrice, [Description] = @Description, [GoldRateType] = @GoldRateType
                      WHERE ([RepairingDetailId] = @RepairingDetailId)"
            );
            
            // Deletes one detail row by its key, and nothing else. An id that matches no row
            // changes nothing.
            CreateStoredProcedure(
                "dbo.RepairingDetail_Delete",
                p => new
                    {
                        RepairingDetailId = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[RepairingDetails]
                      WHERE ([RepairingDetailId] = @RepairingDetailId)"
            );
            
        }
        
        /// <summary>
        /// Runs when the database is migrated back to a point before this migration. It undoes Up
        /// step by step in reverse, and every row in both tables is lost.
        /// </summary>
        public override void Down()
        {
            // The procedures are dropped before the tables whose names appear in their bodies, so
            // no procedure is left pointing at a missing table.
            DropStoredProcedure("dbo.RepairingDetail_Delete");
            DropStoredProcedure("dbo.RepairingDetail_Update");
            DropStoredProcedure("dbo.RepairingDetail_Insert");
            DropStoredProcedure("dbo.Repairing_Delete");
            DropStoredProcedure("dbo.Repairing_Update");
            DropStoredProcedure("dbo.Repairing_Insert");
            // No foreign key is created in Up, so dropping the detail table first is not required
            // by a constraint. It simply mirrors the order in which Up created the tables.
            DropTable("dbo.RepairingDetails");
            DropTable("dbo.Repairing");
        }
    }
}
