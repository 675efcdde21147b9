/*
 * Changes the database schema as one Entity Framework code-first migration, with Up applying the
 * change and Down reversing it. Up removes the foreign key and index on the ledger code of
 * Transactionss, adds four nullable linking columns to both Bills and QuickBills, and creates
 * insert and update stored procedures for the Workers table. Down runs the same steps backwards:
 * it drops the procedures first, then the columns, and last restores the index and the cascading
 * foreign key. The designer half of this partial class supplies the migration Id and the model
 * snapshot that Entity Framework compares against.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration
    {
        /// <summary>
        /// The steps run in the order written, so the constraint is removed before its index, and
        /// the columns are added before the procedures are created.
        /// </summary>
        public override void Up()
        {
            // The foreign key is dropped before the index it was using. Neither is recreated in
            // Up, so afterwards Transactionss.LedegerCode accepts values that have no matching row
            // in Lederss.
            DropForeignKey("Transactionss", "LedegerCode", "Lederss");
            DropIndex("Transactionss", new[] { "LedegerCode" });
            // Each new column is a nullable int, so existing Bills rows receive NULL and no
            // default value is needed. OrderCode is a nullable string column, which SQL Server
            // stores as nvarchar(max).
            AddColumn("Bills", "PurchaseId", c => c.Int());
            AddColumn("Bills", "SaleId", c => c.Int());
            AddColumn("Bills", "WorkerOrderId", c => c.Int());
            AddColumn("Bills", "OrderCode", c => c.String());
            // QuickBills gets the same four columns with the same types, so code that fills them
            // for Bills can set them the same way here.
            AddColumn("QuickBills", "PurchaseId", c => c.Int());
            AddColumn("QuickBills", "SaleId", c => c.Int());
            AddColumn("QuickBills", "WorkerOrderId", c => c.Int());
            AddColumn("QuickBills", "OrderCode", c => c.String());

            // Creates the insert procedure, which takes one parameter per inserted column and
            // matches each to its column by name. The decimal parameters use precision 18 and
            // scale 3, which leaves 15 digits before the point and 3 after, so SQL Server rounds a
            // value such as 12.3456 to 12.346. Id is not a parameter because the table generates
            // it. After the insert, the body reads the new key with scope_identity(), which is
            // limited to the current scope, and returns it as a one-column result. Because of the
            // @@ROWCOUNT > 0 checks, when the insert adds no row no Id is selected and the final
            // result set is empty.
            CreateStoredProcedure(
                "dbo.Workers_Insert",
                p => new
                    {
                        Code = p.Int(),
                        EntryDate = p.DateTime(),
                        Name = p.String(),
                        Total = p.Decimal(precision: 18, scale: 3),
                        PayableAmount = p.Decimal(precision: 18, scale: 3),
                        RemainingBalance = p.Decimal(precision: 18, scale: 3),
                        Payment = p.Decimal(precision: 18, scale: 3),
                        Design = p.Decimal(precision: 18, scale: 3),
                        KAri = p.Decimal(precision: 18, scale: 3),
                        DyeDisign = p.Decimal(precision: 18, scale: 3),
                        SellingPrice = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        ProfitPrice = p.Decimal(precision: 18, scale: 3),
                        Tax = p.Decimal(precision: 18, scale: 3),
                        TaxAmount = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        DiscountAmount = p.Decimal(precision: 18, scale: 3),
                        Freight = p.Decimal(precision: 18, scale: 3),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        OverAllAmount = p.Decimal(precision: 18, scale: 3),
                        FabricType = p.String(),
                        DeliveryDate = p.DateTime(),
                        FabricName = p.String(),
                        CasualPlaceType = p.String(),
                        Price = p.Decimal(precision: 18, scale: 3),
                        FabricMeter = p.Decimal(precision: 18, scale: 3),
                        FabricPrice = p.Decimal(precision: 18, scale: 3),
                        SelectedFabric = p.String(),
                        SelectedDesign = p.String(),
                        DesignPrice = p.Decimal(precision: 18, scale: 3),
                        KariPrice = p.Decimal(precision: 18, scale: 3),
                        CasualPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        SilaiCharges = p.Decimal(precision: 18, scale: 3),
                        StitchingCharges = p.Decimal(precision: 18, scale: 3),
                        DyePrintCharges = p.Decimal(precision: 18, scale: 3),
                        ScreenPrintCharges = p.Decimal(precision: 18, scale: 3),
                        DestinationPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        OtherPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        HandQuantity = p.Int(),
                        FabricQuantity = p.Int(),
                        ArrangeQuantity = p.Int(),
                        CreatedBy = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Workers]([Code], [EntryDate], [Name], [Total], [PayableAmount], [RemainingBalance], [Payment], [Design], [KAri], [DyeDisign], [SellingPrice], [SalePrice], [ProfitPrice], [Tax], [TaxAmount], [Discount], [DiscountAmount], [Freight], [OtherCharges], [OverAllAmount], [FabricType], [DeliveryDate], [FabricName], [CasualPlaceType], [Price], [FabricMeter], [FabricPrice], [SelectedFabric], [SelectedDesign], [DesignPrice], [KariPrice], [CasualPlaceCharges], [SilaiCharges], [StitchingCharges], [DyePrintCharges], [ScreenPrintCharges], [DestinationPlaceCharges], [OtherPlaceCharges], [HandQuantity], [FabricQuantity], [ArrangeQuantity], [CreatedBy])
                      VALUES (@Code, @EntryDate, @Name, @Total, @PayableAmount, @RemainingBalance, @Payment, @Design, @KAri, @DyeDisign, @SellingPrice, @SalePrice, @ProfitPrice, @Tax, @TaxAmount, @Discount, @DiscountAmount, @Freight, @OtherCharges, @OverAllAmount, @FabricType, @DeliveryDate, @FabricName, @CasualPlaceType, @Price, @FabricMeter, @FabricPrice, @SelectedFabric, @SelectedDesign, @DesignPrice, @KariPrice, @CasualPlaceCharges, @SilaiCharges, @StitchingCharges, @DyePrintCharges, @ScreenPrintCharges, @DestinationPlaceCharges, @OtherPlaceCharges, @HandQuantity, @FabricQuantity, @ArrangeQuantity, @CreatedBy)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[Workers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[Workers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Creates the update procedure. It takes the key Id plus the same columns as the
            // insert procedure and overwrites every one of them on the row whose Id matches. A
            // caller must therefore pass all values, not only the changed ones, because passing
            // NULL for a column stores NULL. When no row has that Id, nothing changes, no error is
            // raised, and the procedure returns no result set.
            CreateStoredProcedure(
                "dbo.Workers_Update",
                p => new
                    {
                        Id = p.Int(),
                        Code = p.Int(),
                        EntryDate = p.DateTime(),
                        Name = p.String(),
                        Total = p.Decimal(precision: 18, scale: 3),
                        PayableAmount = p.Decimal(precision: 18, scale: 3),
                        RemainingBalance = p.Decimal(precision: 18, scale: 3),
                        Payment = p.Decimal(precision: 18, scale: 3),
                        Design = p.Decimal(precision: 18, scale: 3),
                        KAri = p.Decimal(precision: 18, scale: 3),
                        DyeDisign = p.Decimal(precision: 18, scale: 3),
                        SellingPrice = p.Decimal(precision: 18, scale: 3),
                        SalePrice = p.Decimal(precision: 18, scale: 3),
                        ProfitPrice = p.Decimal(precision: 18, scale: 3),
                        Tax = p.Decimal(precision: 18, scale: 3),
                        TaxAmount = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        DiscountAmount = p.Decimal(precision: 18, scale: 3),
                        Freight = p.Decimal(precision: 18, scale: 3),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        OverAllAmount = p.Decimal(precision: 18, scale: 3),
                        FabricType = p.String(),
                        DeliveryDate = p.DateTime(),
                        FabricName = p.String(),
                        CasualPlaceType = p.String(),
                        Price = p.Decimal(precision: 18, scale: 3),
                        FabricMeter = p.Decimal(precision: 18, scale: 3),
                        FabricPrice = p.Decimal(precision: 18, scale: 3),
                        SelectedFabric = p.String(),
                        SelectedDesign = p.String(),
                        DesignPrice = p.Decimal(precision: 18, scale: 3),
                        KariPrice = p.Decimal(precision: 18, scale: 3),
                        CasualPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        SilaiCharges = p.Decimal(precision: 18, scale: 3),
                        StitchingCharges = p.Decimal(precision: 18, scale: 3),
                        DyePrintCharges = p.Decimal(precision: 18, scale: 3),
                        ScreenPrintCharges = p.Decimal(precision: 18, scale: 3),
                        DestinationPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        OtherPlaceCharges = p.Decimal(precision: 18, scale: 3),
                        HandQuantity = p.Int(),
                        FabricQuantity = p.Int(),
                        ArrangeQuantity = p.Int(),
                        CreatedBy = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Workers]
                      SET [Code] = @Code, [EntryDate] = @EntryDate, [Name] = @Name, [Total] = @Total, [PayableAmount] = @PayableAmount, [RemainingBalance] = @RemainingBalance, [Payment] = @Payment, [Design] = @Design, [KAri] = @KAri, [DyeDisign] = @DyeDisign, [SellingPrice] = @SellingPrice, [SalePrice] = @SalePrice, [ProfitPrice] = @ProfitPrice, [Tax] = @Tax, [TaxAmount] = @TaxAmount, [Discount] = @Discount, [DiscountAmount] = @DiscountAmount, [Freight] = @Freight, [OtherCharges] = @OtherCharges, [OverAllAmount] = @OverAllAmount, [FabricType] = @FabricType, [DeliveryDate] = @DeliveryDate, [FabricName] = @FabricName, [CasualPlaceType] = @CasualPlaceType, [Price] = @Price, [FabricMeter] = @FabricMeter, [FabricPrice] = @FabricPrice, [SelectedFabric] = @SelectedFabric, [SelectedDesign] = @SelectedDesign, [DesignPrice] = @DesignPrice, [KariPrice] = @KariPrice, [CasualPlaceCharges] = @CasualPlaceCharges, [SilaiCharges] = @SilaiCharges, [StitchingCharges] = @StitchingCharges, [DyePrintCharges] = @DyePrintCharges, [ScreenPrintCharges] = @ScreenPrintCharges, [DestinationPlaceCharges] = @DestinationPlaceCharges, [OtherPlaceCharges] = @OtherPlaceCharges, [HandQuantity] = @HandQuantity, [FabricQuantity] = @FabricQuantity, [ArrangeQuantity] = @ArrangeQuantity, [CreatedBy] = @CreatedBy
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Reverses Up step by step in the opposite order, so a database rolled back to the
        /// previous migration has the schema it had before Up ran.
        /// </summary>
        public override void Down()
        {
            // The procedures go first because Up created them last.
            DropStoredProcedure("dbo.Workers_Insert");
            DropStoredProcedure("dbo.Workers_Update");
            // Dropping these columns deletes any PurchaseId, SaleId, WorkerOrderId and OrderCode
            // values stored in Bills and QuickBills, and nothing here copies them elsewhere first.
            DropColumn("QuickBills", "OrderCode");
            DropColumn("QuickBills", "WorkerOrderId");
            DropColumn("QuickBills", "SaleId");
            DropColumn("QuickBills", "PurchaseId");
            DropColumn("Bills", "OrderCode");
            DropColumn("Bills", "WorkerOrderId");
            DropColumn("Bills", "SaleId");
            DropColumn("Bills", "PurchaseId");
            // The index is rebuilt before the foreign key, the reverse of the order in which Up
            // dropped them.
            CreateIndex("Transactionss", "LedegerCode");
            // The restored constraint points LedegerCode at Lederss.Code with cascade delete, so
            // deleting a ledger row also deletes its transactions. Adding it fails if any
            // Transactionss row gained a LedegerCode with no matching ledger while the constraint
            // was absent.
            AddForeignKey("Transactionss", "LedegerCode", "Lederss", "Code", cascadeDelete: true);
        }
    }
}
