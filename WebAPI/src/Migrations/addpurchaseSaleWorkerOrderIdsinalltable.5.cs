/*
 * Entity Framework 6 code-based migration that rewrites four stored procedures
 * (ProcessHarvestForTrip, ProcessSaleForTrip, ProcessManualHarvest and ProcessManualSale). After
 * it runs, every row they insert into WorkerPurchases, WorkerSales or WorkerExpenses carries an
 * OrderId taken from a new @WorkerOrderId parameter. Up makes four AlterStoredProcedure calls,
 * each giving the complete parameter list and the complete T-SQL body. Down makes four more in the
 * reverse order, putting back the bodies that write no OrderId. The IMigrationMetadata members
 * give EF the migration's id and model snapshot, so it can order and record this step in its
 * history.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Explicit interface implementation, so EF reaches the id through IMigrationMetadata while
        /// it stays off the class's public surface. EF stores this exact string in its migration
        /// history table and uses it to decide whether the step has been applied. If the string is
        /// edited after the migration has run somewhere, EF treats it as a different, unapplied
        /// migration and tries to apply the same procedure changes again.
        /// </summary>
        string IMigrationMetadata.Id
        {
            // The numeric prefix fixes where this migration sorts among the others when EF applies
            // or reverts them in sequence. The text after the underscore is a readable label that
            // travels with it and plays no part in ordering.
            get { return "202509230429028_add purchase sale worker order ids in alltable"; }
        }
        
        /// <summary>
        /// Source names the model this migration starts from.
        /// </summary>
        string IMigrationMetadata.Source
        {
            // Returning null supplies no source model for this step.
            get { return null; }
        }
        
        /// <summary>
        /// Target is the serialized model that EF treats as the state of the model once this
        /// migration has been applied.
        /// </summary>
        string IMigrationMetadata.Target
        {
            // The snapshot text is read from the resource entry named Target. It has to match the
            // model the migration leaves behind; if it does not, EF's model comparison reports
            // pending changes on the next scaffold or update.
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            // Weights are decimal(18,3), except AdditionalWeight at decimal(18,2), so 12.345
            // passed there rounds to 12.35. The body always inserts one Harvests row, whose
            // ExpenseDate is GETDATE() cast to date, dropping the time. It then inserts a
            // purchase, a sale and an expense, each skipped when its amount is NULL or 0. For
            // example, Purchase=0, Sale=2500 and Amount=NULL yield one Harvests row plus one
            // WorkerSales row. The child rows use @TotalWeight and @HarvestUnloadDate. The final
            // SELECT returns MAX(ID) from Harvests, meaning the largest ID present when it runs,
            // and echoes the three incoming id parameters unchanged.
            AlterStoredProcedure(
                "dbo.ProcessHarvestForTrip",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        HarvestUnloadDate = p.DateTime(),
                        HarvestLoadDate = p.DateTime(),
                        ExpenseTypeName = p.String(),
                        FirstWeight = p.Decimal(precision: 18, scale: 3),
                        SecondWeight = p.Decimal(precision: 18, scale: 3),
                        ThirdWeight = p.Decimal(precision: 18, scale: 3),
                        FourthWeight = p.Decimal(precision: 18, scale: 3),
                        FifthWeight = p.Decimal(precision: 18, scale: 3),
                        SixthWeight = p.Decimal(precision: 18, scale: 3),
                        SeventhWeight = p.Decimal(precision: 18, scale: 3),
                        AdditionalWeight = p.Decimal(precision: 18, scale: 2),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        PayerName = p.String(),
                        Purchase = p.Decimal(precision: 18, scale: 3),
                        FinalPurchase = p.Decimal(precision: 18, scale: 3),
                        MillName = p.String(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        ExpenseName = p.String(),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Int(),
                        ProductName = p.String(),
                        WorkerPurchaseId = p.Int(),
                        WorkerSaleId = p.Int(),
                        WorkerExpenseId = p.Int(),
                        WorkerOrderId = p.Int(),
                    },
                body:
                    @"DECLARE @MyDate date = GETDATE();
                    
                    -- SECTION 1: INSERT DATA INTO HARVEST TABLE
                    INSERT INTO Harvests
                    (
                        TripId,
                        LoadUnloadDate,
                        ExpenseDate,
                        ExpenseTypeName,
                        FirstWeight,
                        SecondWeight,
                        ThirdWeight,
                        FourthWeight,
                        FifthWeight,
                        SixthWeight,
                        SeventhWeight,
                        AdditionalWeight,
                        TotalWeight,
                        FormType,
                        FormNumber,
                        VehicleNumber,
                        Incharges,
                        Bata,
                        EmployeeName
                    )
                    VALUES
                    (@WorkerTripID, @HarvestUnloadDate, @MyDate, @ExpenseTypeName,
                     @FirstWeight, @SecondWeight, @ThirdWeight, @FourthWeight, @FifthWeight,
                     @SixthWeight, @SeventhWeight, @AdditionalWeight, @TotalWeight,
                     @FormType, @FormNumber, @VehicleNumber, @Incharges, @Bata, @EmployeeName)
                    
                    -- SECTION 2: INSERT PURCHASE (IF PRESENT)
                    IF (@Purchase IS NOT NULL AND @Purchase != 0)
                    BEGIN
                        INSERT INTO WorkerPurchases
                        (TripId, PayerName, MillName, ProductName, RateType, Purchase, FinalPurchase, PurchaseDate, Weight, OrderId)
                        VALUES
                        (@WorkerTripID, @PayerName, @MillName, @ProductName, @RateType, @Purchase, @FinalPurchase, @HarvestUnloadDate, @TotalWeight, @WorkerOrderId)
                    END
                    
                    -- SECTION 3: INSERT SALE (IF PRESENT)
                    IF (@Sale IS NOT NULL AND @Sale != 0)
                    BEGIN
                        INSERT INTO WorkerSales
                        (TripId, ShopName, SaleType, RateType, Sale, FinalSale, ProductName, ActualWeight, LotNumberForYard, SaleDate, Rdf, Claim, OrderId)
                        VALUES
                        (@WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ProductName, @TotalWeight, @LotNumberForYard, @HarvestUnloadDate, @Rdf, @Claim, @WorkerOrderId)
                    END
                    
                    -- SECTION 4: INSERT EXPENSE (IF PRESENT)
                    IF (@Amount IS NOT NULL AND @Amount != 0)
                    BEGIN
                        INSERT INTO WorkerExpenses
                        (TripId, ExpenseName, ProductName, Weight, Quantity, Amount, ExpenseDate, OrderId)
                        VALUES
                        (@WorkerTripID, @ExpenseName, @ProductName, @TotalWeight, @Quantity, @Amount, @HarvestUnloadDate, @WorkerOrderId)
                    END
                    
                    -- Return all inserted row IDs
                    SELECT 
                        (SELECT MAX(ID) FROM Harvests) AS HarvestId,
                        @WorkerPurchaseId AS WorkerPurchaseId,
                        @WorkerSaleId AS WorkerSaleId,
                        @WorkerExpenseId AS WorkerExpenseId"
            );
            
            // A cursor walks @WorkerHarvestExpenseTypes and adds one Harvests row per entry,
            // keeping only the first row's SCOPE_IDENTITY; with three entries it inserts three
            // rows and returns the first ID. The sale is inserted next, now with OrderId, and
            // SCOPE_IDENTITY is read at once, because any later Harvests insert would replace that
            // value. Each of the seven fixed charges adds a Harvests row only when it is <> 0, and
            // NULL compares as unknown. So Bata=150, Hammali=0 and Others=NULL add only the Bata
            // row. @HasHarvestExpenses makes HarvestId 0 when the table variable is empty.
            AlterStoredProcedure(
                "dbo.ProcessSaleForTrip",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        SaleDate = p.DateTime(),
                        SaleLoadDate = p.DateTime(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        ActualWeight = p.Decimal(precision: 18, scale: 3),
                        ProductName = p.String(),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        DeductionFormType = p.String(),
                        DeductionFormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        Hammali = p.Decimal(precision: 18, scale: 3),
                        Comission = p.Decimal(precision: 18, scale: 3),
                        Miscellaneous = p.Decimal(precision: 18, scale: 3),
                        AdditionalLabourExpense = p.Decimal(precision: 18, scale: 3),
                        Others = p.Decimal(precision: 18, scale: 3),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        WorkerSaleId = p.Int(),
                        WorkerOrderId = p.Int(),
                    },
                body:
                    @"DECLARE @ExpenseTypeName NVARCHAR(100);
                    DECLARE @Amount DECIMAL(18,3);
                    DECLARE @HarvestId INT = 0;  -- Initialize to 0
                    DECLARE @HasHarvestExpenses BIT = 0;  -- Track if any expenses exist
                    
                    -- Process each expense type
                    DECLARE expense_cursor CURSOR FOR 
                    SELECT ExpenseTypeName, Amount FROM @WorkerHarvestExpenseTypes;
                    
                    OPEN expense_cursor;
                    FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    
                    WHILE @@FETCH_STATUS = 0
                    BEGIN
                        -- Mark that we found expenses
                        SET @HasHarvestExpenses = 1;
                        
                        -- Insert Expense record
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseTypeName, ExpenseName, 
                            ExpenseDate, FormType, FormNumber, VehicleNumber,
                            Amount, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @ExpenseTypeName, @ExpenseTypeName,
                            @SaleDate, @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Amount, @EmployeeName
                        );
                        
                        -- Get the ID of the last inserted record ONLY if not already set
                        IF @HarvestId = 0
                        BEGIN
                            SET @HarvestId = SCOPE_IDENTITY();
                        END
                        
                        FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    END
                    
                    CLOSE expense_cursor;
                    DEALLOCATE expense_cursor;

                    -- Insert Sale record
                    INSERT INTO WorkerSales (
                        TripId, ShopName, SaleType, RateType, Sale, FinalSale, ActualWeight,
                        LotNumberForYard, SaleDate, ProductName, Rdf, Claim, OrderId
                    )
                    VALUES (
                        @WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ActualWeight,
                        @LotNumberForYard, @SaleDate, @ProductName, @Rdf, @Claim, @WorkerOrderId
                    );
                    
                    DECLARE @WorkerSaleId INT = SCOPE_IDENTITY();

                    -- Insert Expense records for non-pattern expenses (e.g., Bata, Deductions)
                    IF @Bata <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Bata, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Bata', 'Bata',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Bata, @EmployeeName
                        );
                    END

                    IF @Hammali <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Hammali, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Hammali', 'Hammali',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Hammali, @EmployeeName
                        );
                    END

                    IF @Comission <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Comission, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Comission', 'Comission',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Comission, @EmployeeName
                        );
                    END

                    IF @Miscellaneous <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Miscellaneous, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Miscellaneous', 'Miscellaneous',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Miscellaneous, @EmployeeName
                        );
                    END

                    IF @AdditionalLabourExpense <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, AdditionalLabourExpense, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Additional Labour Expense', 'Additional Labour Expense',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @AdditionalLabourExpense, @EmployeeName
                        );
                    END

                    IF @Others <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Others, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Others', 'Others',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Others, @EmployeeName
                        );
                    END

                    IF @Incharges <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Incharges, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Incharges', 'Incharges',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Incharges, @EmployeeName
                        );
                    END

                    -- After all inserts are complete, return the IDs
                    SELECT 
                        CASE WHEN @HasHarvestExpenses = 1 THEN @HarvestId ELSE 0 END AS HarvestId, 
                        @WorkerSaleId AS WorkerSaleId"
            );
            
            // Weights and most money values here are decimal(10,2), which caps them at 99999999.99
            // and rounds a third decimal place. Sale, Rdf, Claim and ActualWeight use
            // decimal(18,2), and VehicleNumber is nvarchar(100) rather than int. The body opens
            // with a SET list filtered by TRIP_ID = @WorkerTripID. It assigns the weights and the
            // form, vehicle, Incharges and Bata fields, and sets Comission, Marketfees, Gpcharges
            // and Hammali to NULL. Purchases are dated @HarvestLoadDate, sales @HarvestUnloadDate
            // and expenses @ExpenseDate, and an expense also needs a non-null @ExpenseName. The
            // result is MAX(ID) from Harvests plus the three incoming id parameters.
            AlterStoredProcedure(
                "dbo.ProcessManualHarvest",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        HarvestUnloadDate = p.DateTime(),
                        HarvestLoadDate = p.DateTime(),
                        ExpenseDate = p.DateTime(),
                        ExpenseTypeName = p.String(maxLength: 100, storeType: "nvarchar"),
                        FirstWeight = p.Decimal(precision: 10, scale: 2),
                        SecondWeight = p.Decimal(precision: 10, scale: 2),
                        ThirdWeight = p.Decimal(precision: 10, scale: 2),
                        FourthWeight = p.Decimal(precision: 10, scale: 2),
                        FifthWeight = p.Decimal(precision: 10, scale: 2),
                        SixthWeight = p.Decimal(precision: 10, scale: 2),
                        SeventhWeight = p.Decimal(precision: 10, scale: 2),
                        AdditionalWeight = p.Decimal(precision: 10, scale: 2),
                        TotalWeight = p.Decimal(precision: 10, scale: 2),
                        FormType = p.String(maxLength: 100, storeType: "nvarchar"),
                        FormNumber = p.String(maxLength: 100, storeType: "nvarchar"),
                        VehicleNumber = p.String(maxLength: 100, storeType: "nvarchar"),
                        Incharges = p.Decimal(precision: 10, scale: 2),
                        Bata = p.Decimal(precision: 10, scale: 2),
                        EmployeeName = p.String(maxLength: 200, storeType: "nvarchar"),
                        PayerName = p.String(maxLength: 200, storeType: "nvarchar"),
                        Purchase = p.Decimal(precision: 10, scale: 2),
                        FinalPurchase = p.Decimal(precision: 10, scale: 2),
                        MillName = p.String(maxLength: 200, storeType: "nvarchar"),
                        ShopName = p.String(maxLength: 200, storeType: "nvarchar"),
                        SaleType = p.String(maxLength: 50, storeType: "nvarchar"),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 2),
                        FinalSale = p.Decimal(precision: 18, scale: 2),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 2),
                        Claim = p.Decimal(precision: 18, scale: 2),
                        ActualWeight = p.Decimal(precision: 18, scale: 2),
                        ProductName = p.String(maxLength: 200, storeType: "nvarchar"),
                        ExpenseName = p.String(maxLength: 200, storeType: "nvarchar"),
                        Amount = p.Decimal(precision: 10, scale: 2),
                        Quantity = p.Int(),
                        WorkerPurchaseId = p.Int(),
                        WorkerSaleId = p.Int(),
                        WorkerExpenseId = p.Int(),
                        WorkerOrderId = p.Int(),
                    },
                body:
                    @"SET FIRST_WEIGHT = @FirstWeight, 
                        SECOND_WEIGHT = @SecondWeight, 
                        THIRD_WEIGHT = @ThirdWeight, 
                        FOURTH_WEIGHT = @FourthWeight, 
                        FIFTH_WEIGHT = @FifthWeight, 
                        SIXTH_WEIGHT = @SixthWeight, 
                        SEVENTH_WEIGHT = @SeventhWeight, 
                        ADDITIONAL_WEIGHT = @AdditionalWeight, 
                        TOTAL_WEIGHT = @TotalWeight, 
                        FORM_TYPE = @FormType,
                        FORM_NO = @FormNumber,
                        Comission = NULL,
                        Marketfees = NULL,
                        Gpcharges = NULL,
                        Hammali = NULL,
                        VehicleNo = @VehicleNumber,
                        Incharges = @Incharges,
                        Bata = @Bata
                    WHERE TRIP_ID = @WorkerTripID

                    -- Handle Purchase
                    IF @Purchase IS NOT NULL AND @Purchase != 0
                    BEGIN
                    INSERT INTO WorkerPurchases (
                    TripId, PayerName, MillName, ProductName, RateType, Purchase, FinalPurchase, PurchaseDate, Weight, OrderId
                    )
                    VALUES (
                    @WorkerTripId, @PayerName, @MillName, @ProductName, @RateType, @Purchase, @FinalPurchase, @HarvestLoadDate, @TotalWeight, @WorkerOrderId
                    )
                    END

                    -- Handle Sale
                    IF @Sale IS NOT NULL AND @Sale != 0
                    BEGIN
                    INSERT INTO WorkerSales (
                    TripId, ShopName, SaleType, RateType, Sale, FinalSale, ProductName, ActualWeight, LotNumberForYard, SaleDate, Rdf, Claim, OrderId
                    )
                    VALUES (
                    @WorkerTripId, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ProductName, @TotalWeight, @LotNumberForYard, @HarvestUnloadDate, @Rdf, @Claim, @WorkerOrderId
                    )
                    END

                    -- Handle Expense
                    IF @ExpenseName IS NOT NULL AND @Amount IS NOT NULL AND @Amount != 0
                    BEGIN
                    INSERT INTO WorkerExpenses (TripId, ExpenseName, ProductName, Weight, Quantity, Amount, ExpenseDate, OrderId)
                    VALUES (@WorkerTripId, @ExpenseName, @ProductName, @TotalWeight, @Quantity, @Amount, @ExpenseDate, @WorkerOrderId)
                    END

                    SELECT 
                    (SELECT MAX(ID) FROM Harvests) AS HarvestId,
                    @WorkerPurchaseId AS WorkerPurchaseId,
                    @WorkerSaleId AS WorkerSaleId,
                    @WorkerExpenseId AS WorkerExpenseId"
            );
            
            // Runs in the same order as ProcessSaleForTrip: cursor rows first, then the sale with
            // OrderId, then the fixed charges. There are two differences. The cursor's Harvests
            // rows carry no EmployeeName, and HarvestId is chosen by an EXISTS test over
            // @WorkerHarvestExpenseTypes instead of a flag set inside the loop. Both forms return
            // 0 for an empty table variable and otherwise return the ID of the first cursor row.
            // As before, the sale's identity is read directly after its insert, before the charge
            // inserts into Harvests can change SCOPE_IDENTITY.
            AlterStoredProcedure(
                "dbo.ProcessManualSale",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        SaleDate = p.DateTime(),
                        SaleLoadDate = p.DateTime(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        ActualWeight = p.Decimal(precision: 18, scale: 3),
                        ProductName = p.String(),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        DeductionFormType = p.String(),
                        DeductionFormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        Hammali = p.Decimal(precision: 18, scale: 3),
                        Comission = p.Decimal(precision: 18, scale: 3),
                        Miscellaneous = p.Decimal(precision: 18, scale: 3),
                        AdditionalLabourExpense = p.Decimal(precision: 18, scale: 3),
                        Others = p.Decimal(precision: 18, scale: 3),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        WorkerSaleId = p.Int(),
                        WorkerOrderId = p.Int(),
                    },
                body:
                    @"DECLARE @ExpenseTypeName NVARCHAR(100);
                    DECLARE @Amount DECIMAL(18,3);
                    DECLARE @HarvestId INT = 0;

                    DECLARE expense_cursor CURSOR FOR 
                    SELECT ExpenseTypeName, Amount FROM @WorkerHarvestExpenseTypes;

                    OPEN expense_cursor;
                    FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;

                    WHILE @@FETCH_STATUS = 0
                    BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseTypeName, ExpenseName, 
                            ExpenseDate, FormType, FormNumber, VehicleNumber,
                            Amount
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @ExpenseTypeName, @ExpenseTypeName,
                            @SaleDate, @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Amount
                        );

                        IF @HarvestId = 0
                        BEGIN
                            SET @HarvestId = SCOPE_IDENTITY();
                        END

                        FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    END

                    CLOSE expense_cursor;
                    DEALLOCATE expense_cursor;

                    -- Sale insert logic
                    INSERT INTO WorkerSales (
                        TripId, ShopName, SaleType, RateType, Sale, FinalSale, ActualWeight,
                        LotNumberForYard, SaleDate, ProductName, Rdf, Claim, OrderId
                    )
                    VALUES (
                        @WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ActualWeight,
                        @LotNumberForYard, @SaleDate, @ProductName, @Rdf, @Claim, @WorkerOrderId
                    );

                    DECLARE @WorkerSaleId INT = SCOPE_IDENTITY();

                    -- Manual expenses
                    IF @Bata <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Bata, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Bata', 'Bata',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Bata, @EmployeeName
                        );
                    END

                    IF @Hammali <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Hammali, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Hammali', 'Hammali',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Hammali, @EmployeeName
                        );
                    END

                    IF @Comission <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Comission, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Comission', 'Comission',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Comission, @EmployeeName
                        );
                    END

                    IF @Miscellaneous <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Miscellaneous, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Miscellaneous', 'Miscellaneous',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Miscellaneous, @EmployeeName
                        );
                    END

                    IF @AdditionalLabourExpense <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, AdditionalLabourExpense, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Additional Labour Expense', 'Additional Labour Expense',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @AdditionalLabourExpense, @EmployeeName
                        );
                    END

                    IF @Others <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Others, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Others', 'Others',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Others, @EmployeeName
                        );
                    END

                    IF @Incharges <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Incharges, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Incharges', 'Incharges',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Incharges, @EmployeeName
                        );
                    END

                    -- Final SELECT to return IDs
                    SELECT 
                        CASE WHEN EXISTS (SELECT 1 FROM @WorkerHarvestExpenseTypes) THEN @HarvestId ELSE 0 END AS HarvestId, 
                        @WorkerSaleId AS WorkerSaleId"
            );
            
        }
        
        /// <summary>
        /// Restores the earlier definitions in the reverse of Up's order, again replacing each
        /// whole procedure. These are procedure definitions only: existing rows, including any
        /// OrderId values already written, are left as they are. Rows inserted afterwards through
        /// these procedures get no OrderId from them.
        /// </summary>
        public override void Down()
        {
            // The restored body differs from Up's only in the WorkerSales insert, which leaves out
            // OrderId. The cursor, the EXISTS-based HarvestId and the fixed-charge inserts are
            // unchanged. WorkerOrderId stays in this signature, so callers that already pass it
            // keep working after Down.
            AlterStoredProcedure(
                "dbo.ProcessManualSale",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        SaleDate = p.DateTime(),
                        SaleLoadDate = p.DateTime(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        ActualWeight = p.Decimal(precision: 18, scale: 3),
                        ProductName = p.String(),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        DeductionFormType = p.String(),
                        DeductionFormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        Hammali = p.Decimal(precision: 18, scale: 3),
                        Comission = p.Decimal(precision: 18, scale: 3),
                        Miscellaneous = p.Decimal(precision: 18, scale: 3),
                        AdditionalLabourExpense = p.Decimal(precision: 18, scale: 3),
                        Others = p.Decimal(precision: 18, scale: 3),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        WorkerSaleId = p.Int(),
                        WorkerOrderId = p.Int(),
                    },
                body:
                    @"DECLARE @ExpenseTypeName NVARCHAR(100);
                    DECLARE @Amount DECIMAL(18,3);
                    DECLARE @HarvestId INT = 0;

                    DECLARE expense_cursor CURSOR FOR 
                    SELECT ExpenseTypeName, Amount FROM @WorkerHarvestExpenseTypes;

                    OPEN expense_cursor;
                    FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;

                    WHILE @@FETCH_STATUS = 0
                    BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseTypeName, ExpenseName, 
                            ExpenseDate, FormType, FormNumber, VehicleNumber,
                            Amount
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @ExpenseTypeName, @ExpenseTypeName,
                            @SaleDate, @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Amount
                        );

                        IF @HarvestId = 0
                        BEGIN
                            SET @HarvestId = SCOPE_IDENTITY();
                        END

                        FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    END

                    CLOSE expense_cursor;
                    DEALLOCATE expense_cursor;

                    -- Sale insert logic
                    INSERT INTO WorkerSales (
                        TripId, ShopName, SaleType, RateType, Sale, FinalSale, ActualWeight,
                        LotNumberForYard, SaleDate, ProductName, Rdf, Claim
                    )
                    VALUES (
                        @WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ActualWeight,
                        @LotNumberForYard, @SaleDate, @ProductName, @Rdf, @Claim
                    );

                    DECLARE @WorkerSaleId INT = SCOPE_IDENTITY();

                    -- Manual expenses
                    IF @Bata <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Bata, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Bata', 'Bata',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Bata, @EmployeeName
                        );
                    END

                    IF @Hammali <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Hammali, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Hammali', 'Hammali',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Hammali, @EmployeeName
                        );
                    END

                    IF @Comission <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Comission, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Comission', 'Comission',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Comission, @EmployeeName
                        );
                    END

                    IF @Miscellaneous <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Miscellaneous, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Miscellaneous', 'Miscellaneous',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Miscellaneous, @EmployeeName
                        );
                    END

                    IF @AdditionalLabourExpense <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, AdditionalLabourExpense, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Additional Labour Expense', 'Additional Labour Expense',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @AdditionalLabourExpense, @EmployeeName
                        );
                    END

                    IF @Others <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Others, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Others', 'Others',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Others, @EmployeeName
                        );
                    END

                    IF @Incharges <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Incharges, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Incharges', 'Incharges',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Incharges, @EmployeeName
                        );
                    END

                    -- Final SELECT to return IDs
                    SELECT 
                        CASE WHEN EXISTS (SELECT 1 FROM @WorkerHarvestExpenseTypes) THEN @HarvestId ELSE 0 END AS HarvestId, 
                        @WorkerSaleId AS WorkerSaleId"
            );
            
            // The restored signature ends at Quantity, without WorkerPurchaseId, WorkerSaleId,
            // WorkerExpenseId or WorkerOrderId, and its three conditional inserts leave out
            // OrderId. The SET list and the NULL and zero tests are the same as in Up. Its result
            // is the constant 1 as HarvestId, so after Down a caller receives 1 whatever rows were
            // written, rather than an ID from Harvests.
            AlterStoredProcedure(
                "dbo.ProcessManualHarvest",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        HarvestUnloadDate = p.DateTime(),
                        HarvestLoadDate = p.DateTime(),
                        ExpenseDate = p.DateTime(),
                        ExpenseTypeName = p.String(maxLength: 100, storeType: "nvarchar"),
                        FirstWeight = p.Decimal(precision: 10, scale: 2),
                        SecondWeight = p.Decimal(precision: 10, scale: 2),
                        ThirdWeight = p.Decimal(precision: 10, scale: 2),
                        FourthWeight = p.Decimal(precision: 10, scale: 2),
                        FifthWeight = p.Decimal(precision: 10, scale: 2),
                        SixthWeight = p.Decimal(precision: 10, scale: 2),
                        SeventhWeight = p.Decimal(precision: 10, scale: 2),
                        AdditionalWeight = p.Decimal(precision: 10, scale: 2),
                        TotalWeight = p.Decimal(precision: 10, scale: 2),
                        FormType = p.String(maxLength: 100, storeType: "nvarchar"),
                        FormNumber = p.String(maxLength: 100, storeType: "nvarchar"),
                        VehicleNumber = p.String(maxLength: 100, storeType: "nvarchar"),
                        Incharges = p.Decimal(precision: 10, scale: 2),
                        Bata = p.Decimal(precision: 10, scale: 2),
                        EmployeeName = p.String(maxLength: 200, storeType: "nvarchar"),
                        PayerName = p.String(maxLength: 200, storeType: "nvarchar"),
                        Purchase = p.Decimal(precision: 10, scale: 2),
                        FinalPurchase = p.Decimal(precision: 10, scale: 2),
                        MillName = p.String(maxLength: 200, storeType: "nvarchar"),
                        ShopName = p.String(maxLength: 200, storeType: "nvarchar"),
                        SaleType = p.String(maxLength: 50, storeType: "nvarchar"),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 2),
                        FinalSale = p.Decimal(precision: 18, scale: 2),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 2),
                        Claim = p.Decimal(precision: 18, scale: 2),
                        ActualWeight = p.Decimal(precision: 18, scale: 2),
                        ProductName = p.String(maxLength: 200, storeType: "nvarchar"),
                        ExpenseName = p.String(maxLength: 200, storeType: "nvarchar"),
                        Amount = p.Decimal(precision: 10, scale: 2),
                        Quantity = p.Int(),
                    },
                body:
                    @"SET FIRST_WEIGHT = @FirstWeight, 
                        SECOND_WEIGHT = @SecondWeight, 
                        THIRD_WEIGHT = @ThirdWeight, 
                        FOURTH_WEIGHT = @FourthWeight, 
                        FIFTH_WEIGHT = @FifthWeight, 
                        SIXTH_WEIGHT = @SixthWeight, 
                        SEVENTH_WEIGHT = @SeventhWeight, 
                        ADDITIONAL_WEIGHT = @AdditionalWeight, 
                        TOTAL_WEIGHT = @TotalWeight, 
                        FORM_TYPE = @FormType,
                        FORM_NO = @FormNumber,
                        Comission = NULL,
                        Marketfees = NULL,
                        Gpcharges = NULL,
                        Hammali = NULL,
                        VehicleNo = @VehicleNumber,
                        Incharges = @Incharges,
                        Bata = @Bata
                    WHERE TRIP_ID = @WorkerTripID

                    -- Handle Purchase
                    IF @Purchase IS NOT NULL AND @Purchase != 0
                    BEGIN
                    INSERT INTO WorkerPurchases (
                    TripId, PayerName, MillName, ProductName, RateType, Purchase, FinalPurchase, PurchaseDate, Weight
                    )
                    VALUES (
                    @WorkerTripId, @PayerName, @MillName, @ProductName, @RateType, @Purchase, @FinalPurchase, @HarvestLoadDate, @TotalWeight
                    )
                    END

                    -- Handle Sale
                    IF @Sale IS NOT NULL AND @Sale != 0
                    BEGIN
                    INSERT INTO WorkerSales (
                    TripId, ShopName, SaleType, RateType, Sale, FinalSale, ProductName, ActualWeight, LotNumberForYard, SaleDate, Rdf, Claim
                    )
                    VALUES (
                    @WorkerTripId, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ProductName, @TotalWeight, @LotNumberForYard, @HarvestUnloadDate, @Rdf, @Claim
                    )
                    END

                    -- Handle Expense
                    IF @ExpenseName IS NOT NULL AND @Amount IS NOT NULL AND @Amount != 0
                    BEGIN
                    INSERT INTO WorkerExpenses (TripId, ExpenseName, ProductName, Weight, Quantity, Amount, ExpenseDate)
                    VALUES (@WorkerTripId, @ExpenseName, @ProductName, @TotalWeight, @Quantity, @Amount, @ExpenseDate)
                    END

                    SELECT 1 AS HarvestId"
            );
            
            // Matches Up's body except that the WorkerSales insert leaves out OrderId and the
            // signature has no WorkerOrderId. The cursor loop, the first-ID capture, the immediate
            // read of the sale's identity and the seven fixed-charge inserts are unchanged, so
            // HarvestId and WorkerSaleId come back exactly as they do after Up.
            AlterStoredProcedure(
                "dbo.ProcessSaleForTrip",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        SaleDate = p.DateTime(),
                        SaleLoadDate = p.DateTime(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        ActualWeight = p.Decimal(precision: 18, scale: 3),
                        ProductName = p.String(),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        DeductionFormType = p.String(),
                        DeductionFormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        Hammali = p.Decimal(precision: 18, scale: 3),
                        Comission = p.Decimal(precision: 18, scale: 3),
                        Miscellaneous = p.Decimal(precision: 18, scale: 3),
                        AdditionalLabourExpense = p.Decimal(precision: 18, scale: 3),
                        Others = p.Decimal(precision: 18, scale: 3),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        WorkerSaleId = p.Int(),
                    },
                body:
                    @"DECLARE @ExpenseTypeName NVARCHAR(100);
                    DECLARE @Amount DECIMAL(18,3);
                    DECLARE @HarvestId INT = 0;  -- Initialize to 0
                    DECLARE @HasHarvestExpenses BIT = 0;  -- Track if any expenses exist
                    
                    -- Process each expense type
                    DECLARE expense_cursor CURSOR FOR 
                    SELECT ExpenseTypeName, Amount FROM @WorkerHarvestExpenseTypes;
                    
                    OPEN expense_cursor;
                    FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    
                    WHILE @@FETCH_STATUS = 0
                    BEGIN
                        -- Mark that we found expenses
                        SET @HasHarvestExpenses = 1;
                        
                        -- Insert Expense record
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseTypeName, ExpenseName, 
                            ExpenseDate, FormType, FormNumber, VehicleNumber,
                            Amount, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @ExpenseTypeName, @ExpenseTypeName,
                            @SaleDate, @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Amount, @EmployeeName
                        );
                        
                        -- Get the ID of the last inserted record ONLY if not already set
                        IF @HarvestId = 0
                        BEGIN
                            SET @HarvestId = SCOPE_IDENTITY();
                        END
                        
                        FETCH NEXT FROM expense_cursor INTO @ExpenseTypeName, @Amount;
                    END
                    
                    CLOSE expense_cursor;
                    DEALLOCATE expense_cursor;

                    -- Insert Sale record
                    INSERT INTO WorkerSales (
                        TripId, ShopName, SaleType, RateType, Sale, FinalSale, ActualWeight,
                        LotNumberForYard, SaleDate, ProductName, Rdf, Claim
                    )
                    VALUES (
                        @WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ActualWeight,
                        @LotNumberForYard, @SaleDate, @ProductName, @Rdf, @Claim
                    );
                    
                    DECLARE @WorkerSaleId INT = SCOPE_IDENTITY();

                    -- Insert Expense records for non-pattern expenses (e.g., Bata, Deductions)
                    IF @Bata <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Bata, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Bata', 'Bata',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Bata, @EmployeeName
                        );
                    END

                    IF @Hammali <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Hammali, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Hammali', 'Hammali',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Hammali, @EmployeeName
                        );
                    END

                    IF @Comission <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Comission, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Comission', 'Comission',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Comission, @EmployeeName
                        );
                    END

                    IF @Miscellaneous <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Miscellaneous, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Miscellaneous', 'Miscellaneous',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Miscellaneous, @EmployeeName
                        );
                    END

                    IF @AdditionalLabourExpense <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, AdditionalLabourExpense, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Additional Labour Expense', 'Additional Labour Expense',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @AdditionalLabourExpense, @EmployeeName
                        );
                    END

                    IF @Others <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Others, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Others', 'Others',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Others, @EmployeeName
                        );
                    END

                    IF @Incharges <> 0 BEGIN
                        INSERT INTO Harvests (
                            TripId, LoadUnloadDate, ExpenseDate, ExpenseTypeName, ExpenseName, 
                            FormType, FormNumber, VehicleNumber, Incharges, EmployeeName
                        )
                        VALUES (
                            @WorkerTripID, @SaleLoadDate, @SaleDate, 'Incharges', 'Incharges',
                            @DeductionFormType, @DeductionFormNumber, @VehicleNumber,
                            @Incharges, @EmployeeName
                        );
                    END

                    -- After all inserts are complete, return the IDs
                    SELECT 
                        CASE WHEN @HasHarvestExpenses = 1 THEN @HarvestId ELSE 0 END AS HarvestId, 
                        @WorkerSaleId AS WorkerSaleId"
            );
            
            // The restored signature ends at ProductName, without the four id parameters, and the
            // purchase, sale and expense inserts leave out OrderId while keeping the same
            // NULL-or-zero tests. Like the restored ProcessManualHarvest, it ends by selecting the
            // constant 1 as HarvestId, so callers get no generated or echoed IDs back after Down.
            AlterStoredProcedure(
                "dbo.ProcessHarvestForTrip",
                p => new
                    {
                        WorkerTripID = p.Int(),
                        HarvestUnloadDate = p.DateTime(),
                        HarvestLoadDate = p.DateTime(),
                        ExpenseTypeName = p.String(),
                        FirstWeight = p.Decimal(precision: 18, scale: 3),
                        SecondWeight = p.Decimal(precision: 18, scale: 3),
                        ThirdWeight = p.Decimal(precision: 18, scale: 3),
                        FourthWeight = p.Decimal(precision: 18, scale: 3),
                        FifthWeight = p.Decimal(precision: 18, scale: 3),
                        SixthWeight = p.Decimal(precision: 18, scale: 3),
                        SeventhWeight = p.Decimal(precision: 18, scale: 3),
                        AdditionalWeight = p.Decimal(precision: 18, scale: 2),
                        TotalWeight = p.Decimal(precision: 18, scale: 3),
                        FormType = p.String(),
                        FormNumber = p.String(),
                        VehicleNumber = p.Int(),
                        Incharges = p.Decimal(precision: 18, scale: 3),
                        Bata = p.Decimal(precision: 18, scale: 3),
                        EmployeeName = p.String(),
                        PayerName = p.String(),
                        Purchase = p.Decimal(precision: 18, scale: 3),
                        FinalPurchase = p.Decimal(precision: 18, scale: 3),
                        MillName = p.String(),
                        ShopName = p.String(),
                        SaleType = p.String(),
                        RateType = p.Int(),
                        Sale = p.Decimal(precision: 18, scale: 3),
                        FinalSale = p.Decimal(precision: 18, scale: 3),
                        LotNumberForYard = p.Int(),
                        Rdf = p.Decimal(precision: 18, scale: 3),
                        Claim = p.Decimal(precision: 18, scale: 3),
                        ExpenseName = p.String(),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Quantity = p.Int(),
                        ProductName = p.String()
                    },
                body:
                    @"DECLARE @MyDate date = GETDATE();
                    
                    -- SECTION 1: INSERT DATA INTO HARVEST TABLE
                    INSERT INTO Harvests
                    (
                        TripId,
                        LoadUnloadDate,
                        ExpenseDate,
                        ExpenseTypeName,
                        FirstWeight,
                        SecondWeight,
                        ThirdWeight,
                        FourthWeight,
                        FifthWeight,
                        SixthWeight,
                        SeventhWeight,
                        AdditionalWeight,
                        TotalWeight,
                        FormType,
                        FormNumber,
                        VehicleNumber,
                        Incharges,
                        Bata,
                        EmployeeName
                    )
                    VALUES
                    (@WorkerTripID, @HarvestUnloadDate, @MyDate, @ExpenseTypeName,
                     @FirstWeight, @SecondWeight, @ThirdWeight, @FourthWeight, @FifthWeight,
                     @SixthWeight, @SeventhWeight, @AdditionalWeight, @TotalWeight,
                     @FormType, @FormNumber, @VehicleNumber, @Incharges, @Bata, @EmployeeName)
                    
                    -- SECTION 2: INSERT PURCHASE (IF PRESENT)
                    IF (@Purchase IS NOT NULL AND @Purchase != 0)
                    BEGIN
                        INSERT INTO WorkerPurchases
                        (TripId, PayerName, MillName, ProductName, RateType, Purchase, FinalPurchase, PurchaseDate, Weight)
                        VALUES
                        (@WorkerTripID, @PayerName, @MillName, @ProductName, @RateType, @Purchase, @FinalPurchase, @HarvestUnloadDate, @TotalWeight)
                    END
                    
                    -- SECTION 3: INSERT SALE (IF PRESENT)
                    IF (@Sale IS NOT NULL AND @Sale != 0)
                    BEGIN
                        INSERT INTO WorkerSales
                        (TripId, ShopName, SaleType, RateType, Sale, FinalSale, ProductName, ActualWeight, LotNumberForYard, SaleDate, Rdf, Claim)
                        VALUES
                        (@WorkerTripID, @ShopName, @SaleType, @RateType, @Sale, @FinalSale, @ProductName, @TotalWeight, @LotNumberForYard, @HarvestUnloadDate, @Rdf, @Claim)
                    END
                    
                    -- SECTION 4: INSERT EXPENSE (IF PRESENT)
                    IF (@Amount IS NOT NULL AND @Amount != 0)
                    BEGIN
                        INSERT INTO WorkerExpenses
                        (TripId, ExpenseName, ProductName, Weight, Quantity, Amount, ExpenseDate)
                        VALUES
                        (@WorkerTripID, @ExpenseName, @ProductName, @TotalWeight, @Quantity, @Amount, @HarvestUnloadDate)
                    END
                    
                    -- Return dummy value to satisfy EF
                    SELECT 1 AS HarvestId;"
            );
            
        }
    }
}
