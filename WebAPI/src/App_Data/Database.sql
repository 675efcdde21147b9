-- Database objects that the EF model does not create: the tables read by hand-written SQL only,
-- the two scalar functions, the stored procedures the code calls by name, and the seed rows of a
-- fresh install. Run once by WebAPI.Models.DatabaseInitializer.Seed after EF has created the model's
-- tables; batches are separated by lines holding only GO.

-- ===== Tables read by hand-written SQL but not mapped by the model =====

-- AccountTypesController.cs: main heads and sub heads of the chart of accounts.
CREATE TABLE dbo.MainHeadAccounts (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MainHeadName nvarchar(100) NULL
)
GO
CREATE TABLE dbo.SubHeadAccounts (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SubHeadName nvarchar(100) NULL,
    MainHeadAccountsId int NOT NULL
)
GO
-- VouchersDAL.ExtraSalaryDetails_Insert and DashboardController (GetFixedSalary, GetCustomers).
CREATE TABLE dbo.ExtraSalaryDetails (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BillNo bigint NULL,
    ChildCode nvarchar(50) NULL,
    FixedSalary decimal(18,3) NOT NULL DEFAULT 0,
    ExtraHours decimal(18,3) NOT NULL DEFAULT 0,
    HoursSalary decimal(18,3) NOT NULL DEFAULT 0,
    ExtraDays decimal(18,3) NOT NULL DEFAULT 0,
    DaysSalary decimal(18,3) NOT NULL DEFAULT 0,
    SalaryAmount decimal(18,3) NOT NULL DEFAULT 0,
    ExtraCol1 nvarchar(100) NULL,
    ExtraCol2 nvarchar(100) NULL,
    SalaryDate datetime NULL,
    BranchId bigint NULL,
    UserId nvarchar(128) NULL,
    Klometers decimal(18,3) NOT NULL DEFAULT 0,
    Comission int NOT NULL DEFAULT 0
)
GO
-- DashboardController.GetCustomers: foreign customers and the tables it joins.
CREATE TABLE dbo.CartonieTable (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Account_ParentCode nvarchar(50) NULL,
    Account_ParentName nvarchar(100) NULL,
    Account_ChildCode nvarchar(50) NULL,
    Account_ChildName nvarchar(100) NULL,
    Currency_Id int NOT NULL,
    Currency_Code nvarchar(10) NULL,
    Country_Id int NOT NULL,
    Reg_date datetime NULL,
    Phone nvarchar(50) NULL,
    Cell nvarchar(50) NULL,
    Email nvarchar(100) NULL,
    Address nvarchar(250) NULL,
    Driver_code nvarchar(50) NULL,
    VehicleCompanyDetail_id int NULL,
    IsActive bit NOT NULL DEFAULT 1,
    Branch_id int NOT NULL
)
GO
CREATE TABLE dbo.Currencies (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CurrencyName nvarchar(100) NULL
)
GO
CREATE TABLE dbo.Country (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CountryName nvarchar(100) NULL
)
GO
CREATE TABLE dbo.Driver (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    driver_code nvarchar(50) NULL,
    Name nvarchar(100) NULL,
    Branch_id int NOT NULL
)
GO
CREATE TABLE dbo.VehicleCompanyDetail (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    company nvarchar(100) NULL,
    model nvarchar(100) NULL,
    VehiclePlate nvarchar(50) NULL,
    CapacityType nvarchar(50) NULL
)
GO
-- UsersControl.cs / BackUpControl.cs (ProcedureExecutor): employee and manager logins, work
-- centres, products and their back-up requests.
CREATE TABLE dbo.Employes (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(100) NULL,
    LastName nvarchar(100) NULL
)
GO
CREATE TABLE dbo.Managers (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(100) NULL
)
GO
CREATE TABLE dbo.WorkCenters (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ManagerId int NOT NULL,
    Name nvarchar(100) NULL
)
GO
CREATE TABLE dbo.SystemUsers (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmployeId int NULL,
    ManagerId int NULL,
    Email varchar(100) NULL,
    Password varchar(100) NULL,
    Active int NOT NULL DEFAULT 1,
    Role int NOT NULL DEFAULT 0
)
GO
CREATE TABLE dbo.Products (
    ProdId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(100) NULL,
    City nvarchar(100) NULL,
    State nvarchar(100) NULL,
    BrandName nvarchar(100) NULL,
    Visib bit NULL
)
GO
CREATE TABLE dbo.ProductBackups (
    ReqId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProdId int NOT NULL,
    Status int NOT NULL DEFAULT 0,
    Role int NOT NULL DEFAULT 0,
    RequestDate datetime NOT NULL DEFAULT GETDATE()
)
GO
-- TalvarelEcomController reads Stocks.Purity, not in the model, and prices with GoldRates column
-- K<Purity>: the stock's karat as a number (Karat "22" or "22K" gives 22).
ALTER TABLE dbo.Stocks ADD Purity AS CAST(REPLACE(Karat, 'K', '') AS nvarchar(10))
GO

-- ===== Scalar functions (StockHelper.GenrateTagNo) =====

-- The digits of a text, in order ('AB25-0012' gives '250012'); '' when there are none.
CREATE FUNCTION dbo.GetNumericValue (@str nvarchar(256))
RETURNS nvarchar(256)
AS
BEGIN
    DECLARE @i int
    SET @str = ISNULL(@str, '')
    SET @i = PATINDEX('%[^0-9]%', @str)
    WHILE @i > 0
    BEGIN
        SET @str = STUFF(@str, @i, 1, '')
        SET @i = PATINDEX('%[^0-9]%', @str)
    END
    RETURN @str
END
GO
-- The letters of a text, in order ('AB250012' gives 'AB'); '' when there are none.
CREATE FUNCTION dbo.udf_GetAlphabet (@str nvarchar(256))
RETURNS nvarchar(256)
AS
BEGIN
    DECLARE @i int
    SET @str = ISNULL(@str, '')
    SET @i = PATINDEX('%[^A-Za-z]%', @str)
    WHILE @i > 0
    BEGIN
        SET @str = STUFF(@str, @i, 1, '')
        SET @i = PATINDEX('%[^A-Za-z]%', @str)
    END
    RETURN @str
END
GO

-- ===== Procedures: stock =====

-- ItemsController.itemListByType: items that have stock, purchase or sale lines of the type.
CREATE PROCEDURE dbo.GetAllItemsByType
    @IType nvarchar(20) = NULL
AS
BEGIN
    SELECT I.ItemId, I.ItemName, I.Abbreviation
    FROM Items I
    WHERE @IType IS NULL
       OR EXISTS (SELECT 1 FROM Stocks S WHERE S.ItemId = I.ItemId AND S.ItemType = @IType)
       OR EXISTS (SELECT 1 FROM PurchaseDetails P WHERE P.ItemId = I.ItemId AND P.ItemType = @IType)
       OR EXISTS (SELECT 1 FROM SalesDetails D WHERE D.ItemId = I.ItemId AND D.ItemType = @IType)
    ORDER BY I.ItemName
END
GO
-- StocksController.TagLists.cs GetTagNoList / GetTagListByMultoSelection: tags matching the filters
-- (a NULL, '' or 'null' filter matches everything) with one image name per tag.
CREATE PROCEDURE dbo.getTagList
    @ItemId int = NULL,
    @ItemType nvarchar(20) = NULL,
    @ItemFor nvarchar(20) = NULL,
    @status nvarchar(20) = NULL,
    @fDate datetime = NULL,
    @tDate datetime = NULL,
    @fWeight decimal(18,3) = NULL,
    @tWeight decimal(18,3) = NULL,
    @ChildCode nvarchar(50) = NULL,
    @branchId int = NULL
AS
BEGIN
    SELECT S.TagNo,
           ISNULL((SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = S.TagNo ORDER BY M.IsMain DESC, M.ImageId), '') AS ImageName
    FROM Stocks S
    WHERE (@ItemId IS NULL OR @ItemId = 0 OR S.ItemId = @ItemId)
      AND (ISNULL(@ItemType, '') IN ('', 'null') OR S.ItemType = @ItemType)
      AND (ISNULL(@ItemFor, '') IN ('', 'null') OR S.ItemFor = @ItemFor)
      AND (ISNULL(@status, '') IN ('', 'null') OR S.Status = @status)
      AND (ISNULL(@ChildCode, '') IN ('', 'null') OR S.ChildCode = @ChildCode)
      AND (@fDate IS NULL OR CAST(S.StockDate AS date) >= CAST(@fDate AS date))
      AND (@tDate IS NULL OR CAST(S.StockDate AS date) <= CAST(@tDate AS date))
      AND (@fWeight IS NULL OR S.NetWeight >= @fWeight)
      AND (@tWeight IS NULL OR @tWeight = 0 OR S.NetWeight <= @tWeight)
      AND (@branchId IS NULL OR S.BranchId = @branchId)
    ORDER BY S.TagNo
END
GO
-- StocksController.StockSubmit.cs AddStockEditLogWithContext: copies the stock row (by id, or by its tag)
-- into StockEditLogs before it is changed.
CREATE PROCEDURE dbo.AddStockEditLog
    @StockId bigint = NULL,
    @date datetime = NULL,
    @NewTag nvarchar(15) = NULL,
    @oldTag nvarchar(15) = NULL
AS
BEGIN
    INSERT INTO StockEditLogs (StockId, StockNo, UniqueId, TagNo, NewTagNo, BarCode, ItemId, ItemName,
        NetWeight, WastePerGm, WastePercent, RattiIn, PureWeight, TotalWeight, GrossWeight, ItemSize, Qty,
        DesignId, Pieces, Karat, Description, StockDate, CreatedOn, WorkerId, LakerPerGm, TotalLaker,
        MakingRate, TotalMaking, ItemCost, ItemRate, ItemPrice, SilverWeight, RateA, PriceA, RateD, PriceD,
        SilverSalePrice, ItemType, MakingType, Status, OrderNo, OItemId, OtherCharges, SaleDate, DelDate,
        DamDate, IndexNo, PStatus, BranchId, UserId)
    SELECT S.StockId, S.StockNo, S.UniqueId, S.TagNo, ISNULL(@NewTag, S.TagNo), S.BarCode, S.ItemId, S.ItemName,
        S.NetWeight, S.WastePerGm, S.WastePercent, S.RattiIn, S.PureWeight, S.TotalWeight, S.GrossWeight, S.ItemSize, S.Qty,
        S.DesignId, S.Pieces, S.Karat, S.Description, S.StockDate, ISNULL(@date, GETDATE()), S.WorkerId, S.LakerPerGm, S.TotalLaker,
        S.MakingRate, S.TotalMaking, S.ItemCost, S.ItemRate, S.ItemPrice, S.SilverWeight, S.RateA, S.PriceA, S.RateD, S.PriceD,
        S.SilverSalePrice, S.ItemType, S.MakingType, S.Status, S.OrderNo, S.OItemId, S.OtherCharges, S.SaleDate, S.DelDate,
        S.DamDate, S.IndexNo, S.PStatus, S.BranchId, S.UserId
    FROM Stocks S
    WHERE (@StockId IS NOT NULL AND S.StockId = @StockId)
       OR (@StockId IS NULL AND S.TagNo = @oldTag)
END
GO
-- StocksController.GalaiAndTagging.cs GetItemKaratAvlWeight: bulk weight available per item and karat:
-- purchased and received gold, less bulk sales and gold paid out, up to @DTo.
CREATE PROCEDURE dbo.CompleteStockReport
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @BranchId int = NULL,
    @ItemType nvarchar(20) = NULL
AS
BEGIN
    CREATE TABLE #w (ItemId int, Karat nvarchar(50), Weight decimal(18,3))

    INSERT INTO #w (ItemId, Karat, Weight)
    SELECT PD.ItemId, PD.Karat, PD.NetWeight
    FROM PurchaseDetails PD INNER JOIN Purchases P ON P.PurchaseId = PD.PurchaseId
    WHERE PD.Status = 'Available' AND ISNULL(P.Status, '') <> 'Deleted'
      AND (@BranchId IS NULL OR PD.BranchId = @BranchId)
      AND (@ItemType IS NULL OR PD.ItemType = @ItemType)
      AND (@DFrom IS NULL OR P.PurchaseDate >= @DFrom) AND (@DTo IS NULL OR P.PurchaseDate <= @DTo)

    INSERT INTO #w (ItemId, Karat, Weight)
    SELECT SD.ItemId, SD.Karat, -SD.NetWeight
    FROM SalesDetails SD INNER JOIN Sales S ON S.SalesNo = SD.SalesNo
    WHERE SD.SaleType = 'Bulk' AND SD.Status = 'Available'
      AND (@BranchId IS NULL OR SD.BranchId = @BranchId)
      AND (@ItemType IS NULL OR SD.ItemType = @ItemType)
      AND (@DFrom IS NULL OR S.SalesDate >= @DFrom) AND (@DTo IS NULL OR S.SalesDate <= @DTo)

    INSERT INTO #w (ItemId, Karat, Weight)
    SELECT G.ItemId, G.Karat, CASE WHEN G.Status = 'Received' THEN ISNULL(G.Weight, 0) ELSE -ISNULL(G.Weight, 0) END
    FROM GoldDetails G
    WHERE ((G.Status = 'Received' AND G.FormType <> 'Purchase') OR (G.Status = 'Paid' AND G.FormType = 'Voucher'))
      AND (@BranchId IS NULL OR G.BranchId = @BranchId)
      AND (@DFrom IS NULL OR G.Date >= @DFrom) AND (@DTo IS NULL OR G.Date <= @DTo)

    SELECT I.ItemName, CAST(W.Karat AS nvarchar(50)) AS KaratCode,
           CAST(SUM(W.Weight) AS decimal(18,3)) AS PurchaseAvlWeight
    FROM #w W INNER JOIN Items I ON I.ItemId = W.ItemId
    GROUP BY I.ItemName, W.Karat
    ORDER BY I.ItemName, W.Karat
END
GO
-- TotalWeightController.GetAvlWeight: the same bulk balance per item (all karats) up to @DTo.
CREATE PROCEDURE dbo.PurchaseBulkRpt
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @BranchId int = NULL
AS
BEGIN
    CREATE TABLE #w (ItemId int, Weight decimal(18,3))

    INSERT INTO #w (ItemId, Weight)
    SELECT PD.ItemId, PD.NetWeight
    FROM PurchaseDetails PD INNER JOIN Purchases P ON P.PurchaseId = PD.PurchaseId
    WHERE PD.Status = 'Available' AND ISNULL(P.Status, '') <> 'Deleted'
      AND (@BranchId IS NULL OR PD.BranchId = @BranchId)
      AND (@DFrom IS NULL OR CAST(P.PurchaseDate AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(P.PurchaseDate AS date) <= CAST(@DTo AS date))

    INSERT INTO #w (ItemId, Weight)
    SELECT SD.ItemId, -SD.NetWeight
    FROM SalesDetails SD INNER JOIN Sales S ON S.SalesNo = SD.SalesNo
    WHERE SD.SaleType = 'Bulk' AND SD.Status = 'Available'
      AND (@BranchId IS NULL OR SD.BranchId = @BranchId)
      AND (@DFrom IS NULL OR CAST(S.SalesDate AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(S.SalesDate AS date) <= CAST(@DTo AS date))

    INSERT INTO #w (ItemId, Weight)
    SELECT G.ItemId, CASE WHEN G.Status = 'Received' THEN ISNULL(G.Weight, 0) ELSE -ISNULL(G.Weight, 0) END
    FROM GoldDetails G
    WHERE ((G.Status = 'Received' AND G.FormType <> 'Purchase') OR (G.Status = 'Paid' AND G.FormType = 'Voucher'))
      AND (@BranchId IS NULL OR G.BranchId = @BranchId)
      AND (@DFrom IS NULL OR CAST(G.Date AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(G.Date AS date) <= CAST(@DTo AS date))

    SELECT I.ItemId, I.ItemName, CAST(SUM(W.Weight) AS decimal(18,3)) AS PurchaseAvlWeight
    FROM #w W INNER JOIN Items I ON I.ItemId = W.ItemId
    GROUP BY I.ItemId, I.ItemName
    ORDER BY I.ItemName
END
GO

-- ===== Procedures: sale and purchase =====

-- SalesReportController.GetSalesReport and Rpt/Sale.aspx (SaleReports): sold lines with filters
-- (NULL, '' or 0 matches everything; Rpt/Sale.aspx sends karat 0 when none is chosen).
CREATE PROCEDURE dbo.SaleReports
    @ItemId int = NULL,
    @DesignNo nvarchar(50) = NULL,
    @karat nvarchar(20) = NULL,
    @ItemType nvarchar(20) = NULL,
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @AccCode nvarchar(50) = NULL,
    @saleMenAccountCode nvarchar(50) = NULL,
    @saleType nvarchar(20) = NULL,
    @BillBook nvarchar(50) = NULL,
    @SaleNofrom int = NULL,
    @SaleNoto int = NULL,
    @BranchId int = NULL
AS
BEGIN
    SELECT S.SaleNo, ISNULL(C.ChildName, S.AccountNo) AS Name, SD.TagNo, SD.ItemName, SD.Karat,
           SD.TWeight, SD.NetWeight, SD.ItemRate, SD.ItemPrice, S.CashReceive, S.GoldReceive,
           S.CashBalance AS OverAllBalance, S.SalesDate,
           (SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = SD.TagNo ORDER BY M.IsMain DESC, M.ImageId) AS ImageName
    FROM Sales S
    INNER JOIN SalesDetails SD ON SD.SalesNo = S.SalesNo
    LEFT JOIN ChildAccounts C ON C.ChildCode = S.AccountNo
    WHERE ISNULL(S.Status, '') <> 'Deleted' AND ISNULL(SD.Status, '') <> 'Deleted'
      AND (@ItemId IS NULL OR @ItemId = 0 OR SD.ItemId = @ItemId)
      AND (ISNULL(@DesignNo, '') = '' OR SD.Design = @DesignNo)
      AND (ISNULL(@karat, '') IN ('', '0') OR SD.Karat = @karat)
      AND (ISNULL(@ItemType, '') = '' OR SD.ItemType = @ItemType)
      AND (@DFrom IS NULL OR CAST(S.SalesDate AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(S.SalesDate AS date) <= CAST(@DTo AS date))
      AND (ISNULL(@AccCode, '') = '' OR S.AccountNo = @AccCode)
      AND (ISNULL(@saleMenAccountCode, '') = '' OR S.SaleMenChildCode = @saleMenAccountCode)
      AND (ISNULL(@saleType, '') = '' OR SD.SaleType = @saleType)
      AND (ISNULL(@BillBook, '') = '' OR S.BillNo = @BillBook)
      AND (@SaleNofrom IS NULL OR @SaleNofrom = 0 OR S.SaleNo >= @SaleNofrom)
      AND (@SaleNoto IS NULL OR @SaleNoto = 0 OR S.SaleNo <= @SaleNoto)
      AND (@BranchId IS NULL OR S.BranchId = @BranchId)
    ORDER BY S.SaleNo, SD.Id
END
GO
-- SalesReportController.GetSalesEditReport: the logged (before-edit) lines of edited sales.
CREATE PROCEDURE dbo.SaleEditReport
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @BranchId int = NULL
AS
BEGIN
    SELECT S.SaleNo, ISNULL(C.ChildName, S.AccountNo) AS Name, L.TagNo, L.ItemName, L.Karat,
           L.TWeight, L.NetWeight, L.ItemRate, L.TotalPrice, S.CashReceive, S.GoldReceive,
           S.CashBalance AS OverAllBalance, S.SalesDate, L.CreatedOn AS EditDate,
           (SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = L.TagNo ORDER BY M.IsMain DESC, M.ImageId) AS ImageName
    FROM SaleDetailEditLogs L
    INNER JOIN Sales S ON S.SalesNo = L.SalesNo
    LEFT JOIN ChildAccounts C ON C.ChildCode = S.AccountNo
    WHERE (@BranchId IS NULL OR L.BranchId = @BranchId)
      AND (@DFrom IS NULL OR CAST(ISNULL(L.CreatedOn, S.SalesDate) AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(ISNULL(L.CreatedOn, S.SalesDate) AS date) <= CAST(@DTo AS date))
    ORDER BY S.SaleNo, L.LogId
END
GO
-- SaleController.totalPurchaseNet (api/Sale/PLA): per sold line the price less the tag's cost,
-- and the line's share of the bill's VAT.
CREATE PROCEDURE dbo.SalesProfitLoss
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @BranchId int = NULL,
    @saleMenAccountCode nvarchar(50) = NULL
AS
BEGIN
    SELECT S.SaleNo, S.SalesDate, SD.TagNo, SD.ItemName, SD.NetWeight, SD.TotalPrice,
           CAST(ISNULL(ST.ItemCost, 0) AS decimal(18,3)) AS ItemCost,
           CAST(SD.TotalPrice - ISNULL(ST.ItemCost, 0) AS decimal(18,3)) AS ProfitLoss,
           CAST(CASE WHEN S.TotalPrice <> 0 THEN S.vat * SD.TotalPrice / S.TotalPrice ELSE 0 END AS decimal(18,3)) AS DetailsVat
    FROM Sales S
    INNER JOIN SalesDetails SD ON SD.SalesNo = S.SalesNo
    LEFT JOIN Stocks ST ON ST.TagNo = SD.TagNo
    WHERE S.Status = 'Available' AND SD.Status = 'Available'
      AND (@DFrom IS NULL OR CAST(S.SalesDate AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(S.SalesDate AS date) <= CAST(@DTo AS date))
      AND (@BranchId IS NULL OR S.BranchId = @BranchId)
      AND (ISNULL(@saleMenAccountCode, '') = '' OR S.SaleMenChildCode = @saleMenAccountCode)
    ORDER BY S.SaleNo, SD.Id
END
GO
-- PurchasesController.totalPurchaseNet: purchased lines; the bill's GoldPayment is given on its
-- first line only, so that summing the rows counts it once.
CREATE PROCEDURE dbo.PurchaseReports
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @BranchId int = NULL,
    @itemid int = NULL,
    @karat nvarchar(20) = NULL,
    @billbook nvarchar(50) = NULL,
    @purchasenofrom int = NULL,
    @purchasenoto int = NULL,
    @itemtype nvarchar(20) = NULL,
    @AccCode nvarchar(50) = NULL
AS
BEGIN
    SELECT P.PurchaseNo, P.PurchaseDate, P.AccountNo, P.AccountName, PD.ItemName, PD.ItemType, PD.Karat,
           PD.Quantity, PD.GrossWeight, PD.NetWeight, PD.PureWeight, PD.ExtraInt, PD.ItemRate, PD.TotalPrice,
           CAST(CASE WHEN PD.PurcahseDetailId = (SELECT MIN(X.PurcahseDetailId) FROM PurchaseDetails X WHERE X.PurchaseId = P.PurchaseId AND X.Status <> 'Deleted')
                     THEN P.GoldPayment ELSE 0 END AS decimal(18,3)) AS GoldPayment,
           PD.Image AS ImageName
    FROM Purchases P
    INNER JOIN PurchaseDetails PD ON PD.PurchaseId = P.PurchaseId
    WHERE P.Status = 'Available' AND PD.Status <> 'Deleted'
      AND (@DFrom IS NULL OR CAST(P.PurchaseDate AS date) >= CAST(@DFrom AS date))
      AND (@DTo IS NULL OR CAST(P.PurchaseDate AS date) <= CAST(@DTo AS date))
      AND (@BranchId IS NULL OR P.BranchId = @BranchId)
      AND (@itemid IS NULL OR @itemid = 0 OR PD.ItemId = @itemid)
      AND (ISNULL(@karat, '') = '' OR PD.Karat = @karat)
      AND (ISNULL(@billbook, '') = '' OR P.BillNo = @billbook)
      AND (@purchasenofrom IS NULL OR @purchasenofrom = 0 OR P.PurchaseNo >= @purchasenofrom)
      AND (@purchasenoto IS NULL OR @purchasenoto = 0 OR P.PurchaseNo <= @purchasenoto)
      AND (ISNULL(@itemtype, '') = '' OR PD.ItemType = @itemtype)
      AND (ISNULL(@AccCode, '') = '' OR P.AccountNo = @AccCode)
    ORDER BY P.PurchaseNo, PD.PurcahseDetailId
END
GO
-- Rpt/Sale.aspx (dataset mode): one sale bill, a row per line in the order entered (UniqueId).
CREATE PROCEDURE dbo.SaleBillRpt
    @SaleNo int = NULL,
    @BranchId int = 1
AS
BEGIN
    SELECT S.SaleNo, S.SalesDate, S.BillNo, S.AccountNo, ISNULL(C.ChildName, S.AccountNo) AS CustomerName,
           S.SaleMenChildCode, B.name AS BranchName, SD.TagNo, SD.ItemName, SD.Karat, SD.Qty, SD.NetWeight,
           SD.TWeight, SD.TotalWeight, SD.ItemRate, SD.TotalMaking, SD.ItemPrice, SD.TotalPrice,
           S.TotalPrice AS BillTotal, S.Discount, S.vat, S.NetPrice, S.CashReceive, S.GoldReceive, S.CashBalance,
           (SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = SD.TagNo ORDER BY M.IsMain DESC, M.ImageId) AS ImageName
    FROM Sales S
    INNER JOIN SalesDetails SD ON SD.SalesNo = S.SalesNo
    LEFT JOIN ChildAccounts C ON C.ChildCode = S.AccountNo
    LEFT JOIN Branches B ON B.id = S.BranchId
    WHERE S.SaleNo = @SaleNo AND (@BranchId IS NULL OR S.BranchId = @BranchId)
      AND ISNULL(SD.Status, '') <> 'Deleted'
    ORDER BY SD.UniqueId, SD.Id
END
GO
-- Rpt/Purchase.aspx: one purchase bill; @PurchaseId carries the bill number (PurchaseNo). Lines in
-- the order entered (UniqueId).
CREATE PROCEDURE dbo.PurchaseBillRpt
    @PurchaseId int = NULL,
    @BranchId int = 1
AS
BEGIN
    SELECT P.PurchaseNo, P.PurchaseDate, P.BillNo, P.AccountNo, P.AccountName, B.name AS BranchName,
           PD.ItemName, PD.ItemType, PD.Karat, PD.Quantity, PD.GrossWeight, PD.NetWeight, PD.Purity, PD.PureWeight,
           PD.ItemRate, PD.TotalMaking, PD.TotalPrice, P.TotalWeight AS BillWeight, P.TotalPrice AS BillTotal,
           P.Discount, P.vat, P.CashPayment, P.GoldPayment, P.CashBalance, P.GoldBalance,
           PD.Image AS ImageName
    FROM Purchases P
    INNER JOIN PurchaseDetails PD ON PD.PurchaseId = P.PurchaseId
    LEFT JOIN Branches B ON B.id = P.BranchId
    WHERE P.PurchaseNo = @PurchaseId AND (@BranchId IS NULL OR P.BranchId = @BranchId)
      AND PD.Status <> 'Deleted'
    ORDER BY PD.UniqueId, PD.PurcahseDetailId
END
GO
-- SaleController.SaleDelete, PurchasesController, OrderController, WorkerDealingController:
-- marks the ledger and payment rows of the deleted transaction as Deleted (orders also their
-- lines; worker dealings lose their lines, which the worker's gold balance sums whatever their
-- status; sales also put their sold tags back in stock). For orders the id is the key OrdersNo,
-- while vouchers carry OrderNo.
CREATE PROCEDURE dbo.DeleteAPI
    @TransactionId int,
    @FormType nvarchar(15),
    @BranchId int
AS
BEGIN
    DECLARE @OrdersNo int
    IF @FormType = 'Order'
    BEGIN
        SET @OrdersNo = @TransactionId
        SELECT @TransactionId = OrderNo FROM Orders WHERE OrdersNo = @OrdersNo
        UPDATE OrderDetails SET Status = 'Deleted' WHERE OrdersNo = @OrdersNo
    END
    IF @FormType = 'Worker'
        DELETE FROM WorkerDealingDetails
        WHERE WorkerDealingId IN (SELECT WorkerDealingId FROM WorkerDealings WHERE DealingId = @TransactionId AND BranchId = @BranchId)
    IF @FormType = 'Sale'
        UPDATE Stocks SET Status = 'Available', SaleDate = NULL
        WHERE Status = 'SoldOut'
          AND TagNo IN (SELECT SD.TagNo FROM SalesDetails SD INNER JOIN Sales S ON S.SalesNo = SD.SalesNo
                        WHERE S.SaleNo = @TransactionId AND S.BranchId = @BranchId)

    UPDATE Vouchers SET Status = 'Deleted' WHERE TransactionId = @TransactionId AND FormType = @FormType AND BranchId = @BranchId
    UPDATE GoldDetails SET Status = 'Deleted' WHERE TransactionId = @TransactionId AND FormType = @FormType AND BranchId = @BranchId
    UPDATE CurrencyDetails SET Status = 'Deleted' WHERE TransactionId = @TransactionId AND FormType = @FormType AND BranchId = @BranchId
    UPDATE ChequeDetails SET Status = 'Deleted' WHERE TransactionId = @TransactionId AND FormType = @FormType AND BranchId = @BranchId
    UPDATE OnlineDetails SET Status = 'Deleted' WHERE TransactionId = @TransactionId AND FormType = @FormType AND BranchId = @BranchId
END
GO

-- ===== Procedures: vouchers and dashboards =====

-- VoucherController.GetAccountBalances: the account's balance per voucher Type (CASH, Gold, ...),
-- leaving out the transaction being edited (@TrId is its key; vouchers carry its number).
CREATE PROCEDURE dbo.AccountBalances
    @code nvarchar(50) = NULL,
    @TrId int = NULL,
    @BranchId int = NULL,
    @type nvarchar(15) = NULL
AS
BEGIN
    IF @TrId IS NOT NULL AND @type = 'Purchase'
        SELECT @TrId = PurchaseNo FROM Purchases WHERE PurchaseId = @TrId
    ELSE IF @TrId IS NOT NULL AND @type = 'Sale'
        SELECT @TrId = SaleNo FROM Sales WHERE SalesNo = @TrId
    ELSE IF @TrId IS NOT NULL
        SELECT @TrId = DealingId FROM WorkerDealings WHERE WorkerDealingId = @TrId

    SELECT CAST(ISNULL(SUM(ISNULL(V.Dr, 0) - ISNULL(V.Cr, 0)), 0) AS decimal(18,3)) AS Result, V.Type
    FROM Vouchers V
    WHERE V.AccountCode = @code
      AND (@BranchId IS NULL OR V.BranchId = @BranchId)
      AND ISNULL(V.Status, '') <> 'Deleted'
      AND (@TrId IS NULL OR V.TransactionId <> @TrId OR ISNULL(V.FormType, '') <> ISNULL(@type, ''))
    GROUP BY V.Type
END
GO
-- VoucherController.GetOpeningBalances: per in-hand account (parent 1-001) the opening balance
-- before @Date, that day's debits and credits, and the closing balance, for the branch.
CREATE PROCEDURE dbo.GetDashboardBalances
    @Date date = NULL,
    @BranchId int = NULL
AS
BEGIN
    IF @Date IS NULL SET @Date = CAST(GETDATE() AS date)
    SELECT C.ChildCode AS AccountCode, C.ChildName AS AccountName,
           CAST(ISNULL(SUM(CASE WHEN CAST(V.DDate AS date) < @Date THEN ISNULL(V.Dr, 0) - ISNULL(V.Cr, 0) ELSE 0 END), 0) AS decimal(18,3)) AS OpeningBalance,
           CAST(ISNULL(SUM(CASE WHEN CAST(V.DDate AS date) = @Date THEN ISNULL(V.Dr, 0) ELSE 0 END), 0) AS decimal(18,3)) AS Debit,
           CAST(ISNULL(SUM(CASE WHEN CAST(V.DDate AS date) = @Date THEN ISNULL(V.Cr, 0) ELSE 0 END), 0) AS decimal(18,3)) AS Credit,
           CAST(ISNULL(SUM(CASE WHEN CAST(V.DDate AS date) <= @Date THEN ISNULL(V.Dr, 0) - ISNULL(V.Cr, 0) ELSE 0 END), 0) AS decimal(18,3)) AS ClosingBalance
    FROM ChildAccounts C
    LEFT JOIN Vouchers V ON V.AccountCode = C.ChildCode AND ISNULL(V.Status, '') <> 'Deleted'
                        AND (@BranchId IS NULL OR V.BranchId = @BranchId)
    WHERE C.ParentCode = '1-001'
    GROUP BY C.ChildCode, C.ChildName
    ORDER BY C.ChildCode
END
GO
-- VoucherController.GenerateSalary.cs GenerateSalaries (through VouchersDAL): one salary line per employee.
-- Unsent @BillNo takes the next number, unsent @BranchId the user's branch.
CREATE PROCEDURE dbo.ExtraSalaryDetails_Insert
    @BillNo bigint = NULL,
    @ChildCode nvarchar(50) = NULL,
    @FixedSalary decimal(18,3) = 0,
    @ExtraHours decimal(18,3) = 0,
    @HoursSalary decimal(18,3) = 0,
    @ExtraDays decimal(18,3) = 0,
    @DaysSalary decimal(18,3) = 0,
    @SalaryAmount decimal(18,3) = 0,
    @ExtraCol1 nvarchar(100) = NULL,
    @ExtraCol2 nvarchar(100) = NULL,
    @SalaryDate datetime = NULL,
    @BranchId bigint = NULL,
    @UserId nvarchar(128) = NULL
AS
BEGIN
    IF @BillNo IS NULL
        SELECT @BillNo = ISNULL(MAX(BillNo), 0) + 1 FROM ExtraSalaryDetails
    IF @BranchId IS NULL
        SELECT @BranchId = BranchId FROM [User] WHERE Id = @UserId
    INSERT INTO ExtraSalaryDetails (BillNo, ChildCode, FixedSalary, ExtraHours, HoursSalary, ExtraDays, DaysSalary,
        SalaryAmount, ExtraCol1, ExtraCol2, SalaryDate, BranchId, UserId)
    VALUES (@BillNo, @ChildCode, @FixedSalary, @ExtraHours, @HoursSalary, @ExtraDays, @DaysSalary,
        @SalaryAmount, @ExtraCol1, @ExtraCol2, ISNULL(@SalaryDate, GETDATE()), @BranchId, @UserId)
END
GO
-- TotalWeightController.GetSimpleSummary (api/Trading/OverAllBalance): open trades and the cash
-- in hand; every column numeric. A buy (purchase) is closed by a sale whose OrderNo is its
-- PurchaseNo for the same account; a sale with OrderNo 0 is an open sell.
CREATE PROCEDURE dbo.sp_GetRunningTradesAndVoucherSummary
AS
BEGIN
    SELECT
        (SELECT COUNT(*) FROM Purchases P WHERE P.Status = 'Available'
            AND NOT EXISTS (SELECT 1 FROM Sales S WHERE S.Status = 'Available' AND S.OrderNo = P.PurchaseNo AND S.AccountNo = P.AccountNo)) AS RunningBuyingTrades,
        (SELECT CAST(ISNULL(SUM(P.TotalQty), 0) AS decimal(18,3)) FROM Purchases P WHERE P.Status = 'Available'
            AND NOT EXISTS (SELECT 1 FROM Sales S WHERE S.Status = 'Available' AND S.OrderNo = P.PurchaseNo AND S.AccountNo = P.AccountNo)) AS RunningBuyingQty,
        (SELECT COUNT(*) FROM Sales S WHERE S.Status = 'Available' AND S.OrderNo = 0) AS RunningSellingTrades,
        (SELECT CAST(ISNULL(SUM(S.TotalQty), 0) AS decimal(18,3)) FROM Sales S WHERE S.Status = 'Available' AND S.OrderNo = 0) AS RunningSellingQty,
        (SELECT CAST(ISNULL(SUM(V.Dr), 0) AS decimal(18,3)) FROM Vouchers V WHERE ISNULL(V.Status, '') <> 'Deleted') AS TotalDebit,
        (SELECT CAST(ISNULL(SUM(V.Cr), 0) AS decimal(18,3)) FROM Vouchers V WHERE ISNULL(V.Status, '') <> 'Deleted') AS TotalCredit,
        (SELECT CAST(ISNULL(SUM(ISNULL(V.Dr, 0) - ISNULL(V.Cr, 0)), 0) AS decimal(18,3)) FROM Vouchers V
            WHERE V.AccountCode = '1-001-00001' AND ISNULL(V.Status, '') <> 'Deleted') AS CashInHand
END
GO
-- TotalWeightController.GetTradingDashboard (api/Trading/dashboard): one summary row of trades.
CREATE PROCEDURE dbo.sp_GetGoldTradingSummary
AS
BEGIN
    -- the application's day: it stamps its rows with UTC + 5 hours
    DECLARE @today date
    SET @today = CAST(DATEADD(HOUR, 5, GETUTCDATE()) AS date)

    -- closed trades: a sale closing a purchase of the same account
    CREATE TABLE #c (SalesDate datetime, BuyQty decimal(18,3), SellQty decimal(18,3), Profit decimal(18,3))
    INSERT INTO #c (SalesDate, BuyQty, SellQty, Profit)
    SELECT S.SalesDate, P.TotalQty, S.TotalQty,
           CAST((SELECT ISNULL(SUM(SD.TWeight * SD.AlloyGrams * 1.56 / 116.64), 0) FROM SalesDetails SD WHERE SD.SalesNo = S.SalesNo)
              - (SELECT ISNULL(SUM(PD.TotalWeight * PD.ExtraInt * 1.56 / 116.64), 0) FROM PurchaseDetails PD WHERE PD.PurchaseId = P.PurchaseId)
              AS decimal(18,3))
    FROM Sales S
    INNER JOIN Purchases P ON P.AccountNo = S.AccountNo AND P.PurchaseNo = S.OrderNo
    WHERE S.OrderNo > 0 AND S.Status = 'Available' AND P.Status <> 'Deleted'

    -- open buys and open sells
    CREATE TABLE #r (Side nvarchar(4), CreatedOn datetime, Qty decimal(18,3))
    INSERT INTO #r (Side, CreatedOn, Qty)
    SELECT 'BUY', ISNULL(P.CreatedOn, P.PurchaseDate), P.TotalQty FROM Purchases P
    WHERE P.Status = 'Available'
      AND NOT EXISTS (SELECT 1 FROM Sales S WHERE S.Status = 'Available' AND S.OrderNo = P.PurchaseNo AND S.AccountNo = P.AccountNo)
    INSERT INTO #r (Side, CreatedOn, Qty)
    SELECT 'SELL', ISNULL(S.CreatedOn, S.SalesDate), S.TotalQty FROM Sales S
    WHERE S.Status = 'Available' AND S.OrderNo = 0

    SELECT
        'Data as of: ' + CONVERT(varchar(19), GETDATE(), 120) AS ReportDate,
        'Today Date: ' + CONVERT(varchar(10), @today, 120) AS TodayDate,
        CAST((SELECT ISNULL(SUM(Profit), 0) FROM #c) AS decimal(18,3)) AS OverallProfitOMR,
        CAST((SELECT ISNULL(SUM(Profit), 0) FROM #c) / 1.56 AS decimal(18,3)) AS OverallProfitUSD,
        CAST((SELECT ISNULL(SUM(Profit), 0) FROM #c WHERE CAST(SalesDate AS date) = @today) AS decimal(18,3)) AS TodayProfitOMR,
        CAST((SELECT ISNULL(SUM(Profit), 0) FROM #c WHERE CAST(SalesDate AS date) = @today) / 1.56 AS decimal(18,3)) AS TodayProfitUSD,
        CAST((SELECT ISNULL(AVG(Profit), 0) FROM #c) AS decimal(18,3)) AS AvgProfitPerTradeOMR,
        (SELECT COUNT(*) FROM #c) AS TotalClosedTrades,
        (SELECT COUNT(*) FROM #c WHERE CAST(SalesDate AS date) = @today) AS TodayClosedTrades,
        (SELECT COUNT(*) FROM #r WHERE Side = 'BUY') AS RunningBuyingTrades,
        (SELECT COUNT(*) FROM #r WHERE Side = 'SELL') AS RunningSellingTrades,
        CAST((SELECT ISNULL(SUM(Qty), 0) FROM #r WHERE Side = 'BUY') AS decimal(18,3)) AS RunningBuyingQty,
        CAST((SELECT ISNULL(SUM(Qty), 0) FROM #r WHERE Side = 'SELL') AS decimal(18,3)) AS RunningSellingQty,
        (SELECT COUNT(*) FROM #r WHERE Side = 'BUY' AND CAST(CreatedOn AS date) = @today) AS TodayRunningBuyingTrades,
        (SELECT COUNT(*) FROM #r WHERE Side = 'SELL' AND CAST(CreatedOn AS date) = @today) AS TodayRunningSellingTrades,
        CAST((SELECT ISNULL(SUM(BuyQty), 0) FROM #c) AS decimal(18,3)) AS TotalClosedBuyingQty,
        CAST((SELECT ISNULL(SUM(SellQty), 0) FROM #c) AS decimal(18,3)) AS TotalClosedSellingQty,
        CAST((SELECT ISNULL(SUM(BuyQty), 0) FROM #c WHERE CAST(SalesDate AS date) = @today) AS decimal(18,3)) AS TodayClosedBuyingQty,
        CAST((SELECT ISNULL(SUM(SellQty), 0) FROM #c WHERE CAST(SalesDate AS date) = @today) AS decimal(18,3)) AS TodayClosedSellingQty,
        (SELECT COUNT(*) FROM AccountMasters WHERE IsActive = 1) AS TotalCustomers,
        (SELECT COUNT(*) FROM ChildAccounts WHERE TypeName = 'Customer' AND CAST(CreatedOn AS date) = @today) AS TodayCustomers,
        CAST((SELECT ISNULL(MIN(Profit), 0) FROM #c) AS decimal(18,3)) AS MinProfitTradeOMR,
        CAST((SELECT ISNULL(MAX(Profit), 0) FROM #c) AS decimal(18,3)) AS MaxProfitTradeOMR
END
GO

-- ===== Procedures: stock reports =====

-- Rpt/Stock.aspx cardreport: the tag's card (all tags when @tagNo is not sent).
CREATE PROCEDURE dbo.CardReport
    @tagNo nvarchar(15) = NULL
AS
BEGIN
    SELECT S.TagNo, S.StockNo, S.ItemName, S.ItemType, S.Karat, S.Qty, S.GrossWeight, S.NetWeight, S.PureWeight,
           S.TotalWeight, S.WastePercent,
           CAST(ISNULL((SELECT SUM(D.StoneWeight) FROM StonesDetails D WHERE D.TagNo = S.TagNo), 0) AS decimal(18,3)) AS StoneWeight,
           CAST(ISNULL((SELECT SUM(D.Price) FROM StonesDetails D WHERE D.TagNo = S.TagNo), 0) AS decimal(18,3)) AS StonePrice,
           S.TotalMaking, S.ItemPrice, S.Description, S.StockDate, S.Status, B.name AS BranchName,
           (SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = S.TagNo ORDER BY M.IsMain DESC, M.ImageId) AS ImageName
    FROM Stocks S
    LEFT JOIN Branches B ON B.id = S.BranchId
    WHERE @tagNo IS NULL OR S.TagNo = @tagNo
    ORDER BY S.TagNo
END
GO
-- Rpt/Stock.aspx tagHistory: everything that happened to a tag, oldest first.
CREATE PROCEDURE dbo.TagHistory
    @tagNo nvarchar(15) = NULL,
    @DFrom datetime = NULL,
    @DTo datetime = NULL,
    @ChildCode nvarchar(50) = NULL,
    @BranchId int = NULL
AS
BEGIN
    CREATE TABLE #h (EventDate datetime, EventType nvarchar(30), RefNo int, AccountCode nvarchar(128),
        TagNo nvarchar(50), ItemName nvarchar(200), Karat nvarchar(50), NetWeight decimal(18,3),
        Description nvarchar(max), BranchId int)

    INSERT INTO #h SELECT S.StockDate, 'Tagged', S.StockNo, S.ChildCode, S.TagNo, S.ItemName, S.Karat, S.NetWeight, S.Description, S.BranchId
    FROM Stocks S WHERE S.TagNo = @tagNo
    INSERT INTO #h SELECT L.CreatedOn, 'Edited', L.StockNo, NULL, L.TagNo, L.ItemName, L.Karat, L.NetWeight, 'New tag ' + ISNULL(L.NewTagNo, ''), L.BranchId
    FROM StockEditLogs L WHERE L.TagNo = @tagNo OR L.NewTagNo = @tagNo
    INSERT INTO #h SELECT S.SalesDate, 'Sold', S.SaleNo, S.AccountNo, SD.TagNo, SD.ItemName, SD.Karat, SD.NetWeight, SD.Status, SD.BranchId
    FROM SalesDetails SD INNER JOIN Sales S ON S.SalesNo = SD.SalesNo WHERE SD.TagNo = @tagNo
    INSERT INTO #h SELECT R.CreatedOn, 'Sale Return', R.SalesNo, R.ChildCode, R.TagNo, R.ItemName, R.Karat, R.NetWeight, R.Description, R.BranchId
    FROM SaleDetailReturns R WHERE R.TagNo = @tagNo
    INSERT INTO #h SELECT L.CreatedOn, 'Sale Line Deleted', L.SalesNo, L.ChildCode, L.TagNo, L.ItemName, L.Karat, L.NetWeight, L.Description, L.BranchId
    FROM SaleDetailDeleteLogs L WHERE L.TagNo = @tagNo
    INSERT INTO #h SELECT D.DamageDate, 'Damaged', NULL, NULL, D.TagNo, NULL, NULL, NULL, D.o1, D.BranchId
    FROM DamagedStocks D WHERE D.TagNo = @tagNo
    INSERT INTO #h SELECT SD.SampleDate, 'Sample', SD.SampleNo, SM.AccountNo, SD.TagNo, NULL, NULL, NULL, SD.Status, SD.BranchId
    FROM SampleDetails SD INNER JOIN Samples SM ON SM.SampleNo = SD.SampleNo AND SM.BranchId = SD.BranchId WHERE SD.TagNo = @tagNo

    SELECT H.EventDate, H.EventType, H.RefNo, H.AccountCode, H.TagNo, H.ItemName, H.Karat, H.NetWeight, H.Description,
           (SELECT TOP 1 M.ImageName FROM Images M WHERE M.TagNo = H.TagNo ORDER BY M.IsMain DESC, M.ImageId) AS ImageName
    FROM #h H
    WHERE (@DFrom IS NULL OR H.EventDate >= @DFrom)
      AND (@DTo IS NULL OR H.EventDate < DATEADD(day, 1, @DTo))
      AND (ISNULL(@ChildCode, '') = '' OR H.AccountCode = @ChildCode)
      AND (@BranchId IS NULL OR @BranchId = 0 OR H.BranchId = @BranchId)
    ORDER BY H.EventDate
END
GO
-- Rpt/BarcodeGenerator.aspx: barcode labels, two per row (Num = the left label's number).
-- @type C: available stock by item/stock number/type; R: tags from @1 to @2 (same letters, number
-- range); M: the tags @1..@60.
CREATE PROCEDURE dbo.BarCodeReport
    @ItemType nvarchar(20) = NULL, @ItemId int = NULL, @stockNo int = NULL, @type nvarchar(1) = NULL,
    @1 nvarchar(15) = NULL, @2 nvarchar(15) = NULL, @3 nvarchar(15) = NULL, @4 nvarchar(15) = NULL, @5 nvarchar(15) = NULL,
    @6 nvarchar(15) = NULL, @7 nvarchar(15) = NULL, @8 nvarchar(15) = NULL, @9 nvarchar(15) = NULL, @10 nvarchar(15) = NULL,
    @11 nvarchar(15) = NULL, @12 nvarchar(15) = NULL, @13 nvarchar(15) = NULL, @14 nvarchar(15) = NULL, @15 nvarchar(15) = NULL,
    @16 nvarchar(15) = NULL, @17 nvarchar(15) = NULL, @18 nvarchar(15) = NULL, @19 nvarchar(15) = NULL, @20 nvarchar(15) = NULL,
    @21 nvarchar(15) = NULL, @22 nvarchar(15) = NULL, @23 nvarchar(15) = NULL, @24 nvarchar(15) = NULL, @25 nvarchar(15) = NULL,
    @26 nvarchar(15) = NULL, @27 nvarchar(15) = NULL, @28 nvarchar(15) = NULL, @29 nvarchar(15) = NULL, @30 nvarchar(15) = NULL,
    @31 nvarchar(15) = NULL, @32 nvarchar(15) = NULL, @33 nvarchar(15) = NULL, @34 nvarchar(15) = NULL, @35 nvarchar(15) = NULL,
    @36 nvarchar(15) = NULL, @37 nvarchar(15) = NULL, @38 nvarchar(15) = NULL, @39 nvarchar(15) = NULL, @40 nvarchar(15) = NULL,
    @41 nvarchar(15) = NULL, @42 nvarchar(15) = NULL, @43 nvarchar(15) = NULL, @44 nvarchar(15) = NULL, @45 nvarchar(15) = NULL,
    @46 nvarchar(15) = NULL, @47 nvarchar(15) = NULL, @48 nvarchar(15) = NULL, @49 nvarchar(15) = NULL, @50 nvarchar(15) = NULL,
    @51 nvarchar(15) = NULL, @52 nvarchar(15) = NULL, @53 nvarchar(15) = NULL, @54 nvarchar(15) = NULL, @55 nvarchar(15) = NULL,
    @56 nvarchar(15) = NULL, @57 nvarchar(15) = NULL, @58 nvarchar(15) = NULL, @59 nvarchar(15) = NULL, @60 nvarchar(15) = NULL
AS
BEGIN
    CREATE TABLE #tags (TagNo nvarchar(50))
    IF @type = 'M'
        INSERT INTO #tags (TagNo)
        SELECT @1 UNION ALL SELECT @2 UNION ALL SELECT @3 UNION ALL SELECT @4 UNION ALL SELECT @5 UNION ALL SELECT @6
        UNION ALL SELECT @7 UNION ALL SELECT @8 UNION ALL SELECT @9 UNION ALL SELECT @10 UNION ALL SELECT @11 UNION ALL SELECT @12
        UNION ALL SELECT @13 UNION ALL SELECT @14 UNION ALL SELECT @15 UNION ALL SELECT @16 UNION ALL SELECT @17 UNION ALL SELECT @18
        UNION ALL SELECT @19 UNION ALL SELECT @20 UNION ALL SELECT @21 UNION ALL SELECT @22 UNION ALL SELECT @23 UNION ALL SELECT @24
        UNION ALL SELECT @25 UNION ALL SELECT @26 UNION ALL SELECT @27 UNION ALL SELECT @28 UNION ALL SELECT @29 UNION ALL SELECT @30
        UNION ALL SELECT @31 UNION ALL SELECT @32 UNION ALL SELECT @33 UNION ALL SELECT @34 UNION ALL SELECT @35 UNION ALL SELECT @36
        UNION ALL SELECT @37 UNION ALL SELECT @38 UNION ALL SELECT @39 UNION ALL SELECT @40 UNION ALL SELECT @41 UNION ALL SELECT @42
        UNION ALL SELECT @43 UNION ALL SELECT @44 UNION ALL SELECT @45 UNION ALL SELECT @46 UNION ALL SELECT @47 UNION ALL SELECT @48
        UNION ALL SELECT @49 UNION ALL SELECT @50 UNION ALL SELECT @51 UNION ALL SELECT @52 UNION ALL SELECT @53 UNION ALL SELECT @54
        UNION ALL SELECT @55 UNION ALL SELECT @56 UNION ALL SELECT @57 UNION ALL SELECT @58 UNION ALL SELECT @59 UNION ALL SELECT @60

    CREATE TABLE #l (Num int IDENTITY(1,1), BranchName nvarchar(200), ItemName nvarchar(200), BarCode nvarchar(200),
        tag nvarchar(50), Karat nvarchar(50), NetWeight decimal(18,3), Qty decimal(18,3), Piece decimal(18,3),
        WastePerGm decimal(18,3), PureWeight decimal(18,3), TotalWeight decimal(18,3), GrossWeight decimal(18,3),
        DesNo nvarchar(200), TotalMaking decimal(18,3), SilverSalePrice decimal(18,3), MakingType nvarchar(50),
        ItemRate decimal(18,3), ItemPrice decimal(18,3), ItemSize nvarchar(200), DescriptionStk nvarchar(max),
        TotalStWeight decimal(18,3))

    INSERT INTO #l (BranchName, ItemName, BarCode, tag, Karat, NetWeight, Qty, Piece, WastePerGm, PureWeight, TotalWeight,
        GrossWeight, DesNo, TotalMaking, SilverSalePrice, MakingType, ItemRate, ItemPrice, ItemSize, DescriptionStk, TotalStWeight)
    SELECT B.name, S.ItemName, ISNULL(S.BarCode, S.TagNo), S.TagNo, S.Karat, S.NetWeight, S.Qty, S.Pieces, S.WastePerGm,
        S.PureWeight, S.TotalWeight, S.GrossWeight, S.DesignName, S.TotalMaking, S.SilverSalePrice, S.MakingType, S.ItemRate,
        S.ItemPrice, S.ItemSize, S.Description,
        ISNULL((SELECT SUM(D.StoneWeight) FROM StonesDetails D WHERE D.TagNo = S.TagNo), 0)
    FROM Stocks S
    LEFT JOIN Branches B ON B.id = S.BranchId
    WHERE (ISNULL(@ItemType, '') = '' OR S.ItemType = @ItemType)
      AND ((ISNULL(@type, 'C') = 'C' AND S.Status = 'Available'
              AND (@ItemId IS NULL OR @ItemId = 0 OR S.ItemId = @ItemId)
              AND (@stockNo IS NULL OR @stockNo = 0 OR S.StockNo = @stockNo))
        OR (@type = 'R' AND dbo.udf_GetAlphabet(S.TagNo) = dbo.udf_GetAlphabet(@1)
              AND dbo.GetNumericValue(S.TagNo) <> ''
              AND CAST(dbo.GetNumericValue(S.TagNo) AS bigint) BETWEEN CAST(dbo.GetNumericValue(@1) AS bigint) AND CAST(dbo.GetNumericValue(@2) AS bigint))
        OR (@type = 'M' AND S.TagNo IN (SELECT T.TagNo FROM #tags T)))
    ORDER BY S.TagNo

    SELECT A.Num,
        A.BranchName AS BranchName1, A.ItemName AS ItemName1, A.BarCode AS BarCode1, A.tag AS tag1, A.Karat AS Karat1,
        A.NetWeight AS NetWeight1, A.Qty AS Qty1, A.Piece AS Piece1, A.WastePerGm AS WastePerGm1, A.PureWeight AS PureWeight1,
        A.TotalWeight AS TotalWeight1, A.GrossWeight AS GrossWeight1, A.DesNo AS DesNo1, A.TotalMaking AS TotalMaking1,
        A.SilverSalePrice AS SilverSalePrice1, A.MakingType AS MakingType1, A.ItemRate AS ItemRate1, A.ItemPrice AS ItemPrice1,
        A.ItemSize AS ItemSize1, A.DescriptionStk AS DescriptionStk1, A.TotalStWeight AS TotalStWeight1,
        Z.BranchName AS BranchName2, Z.ItemName AS ItemName2, Z.BarCode AS BarCode2, Z.tag AS tag2, Z.Karat AS Karat2,
        Z.NetWeight AS NetWeight2, Z.Qty AS Qty2, Z.Piece AS Piece2, Z.WastePerGm AS WastePerGm2, Z.PureWeight AS PureWeight2,
        Z.TotalWeight AS TotalWeight2, Z.GrossWeight AS GrossWeight2, Z.DesNo AS DesNo2, Z.TotalMaking AS TotalMaking2,
        Z.SilverSalePrice AS SilverSalePrice2, Z.MakingType AS MakingType2, Z.ItemRate AS ItemRate2, Z.ItemPrice AS ItemPrice2,
        Z.ItemSize AS ItemSize2, Z.DescriptionStk AS DescriptionStk2, Z.TotalStWeight AS TotalStWeight2
    FROM #l A
    LEFT JOIN #l Z ON Z.Num = A.Num + 1
    WHERE A.Num % 2 = 1
    ORDER BY A.Num
END
GO

-- ===== Procedures: RFID stock check (ScanController) =====

-- Adds to scan @ScanId a line for every available tag whose RFID (Stocks.DesignName) was read
-- in that scan (the scan's UserId holds the reading, one RFID or a comma list), only from rack
-- @RackNo (Stocks.UniqueId) when given; tags already in the scan are skipped. @ScanId is the
-- scan's StockCheckNo, as ScanDetails.ScanId is throughout ScanController.
CREATE PROCEDURE dbo.ProcessScanDetails
    @ScanId int,
    @RackNo int = NULL
AS
BEGIN
    DECLARE @read nvarchar(max), @BranchId int
    SELECT @read = ',' + REPLACE(ISNULL(UserId, ''), ' ', '') + ',', @BranchId = BranchId FROM Scans WHERE StockCheckNo = @ScanId

    INSERT INTO ScanDetails (ScanId, TagNo, ItemId, NetWeight, WastePerGm, WastePercent, Qty, Pieces, Karat, Description,
        ScanDate, Status, BranchId, UserId)
    SELECT @ScanId, S.TagNo, S.ItemId, S.NetWeight, S.WastePerGm, S.WastePercent, S.Qty, S.Pieces, S.Karat, S.Description,
        GETDATE(), 'Scan', ISNULL(@BranchId, S.BranchId), 'RFID'
    FROM Stocks S
    WHERE S.Status = 'Available' AND ISNULL(S.DesignName, '') <> ''
      AND CHARINDEX(',' + S.DesignName + ',', @read) > 0
      AND (@RackNo IS NULL OR S.UniqueId = @RackNo)
      AND NOT EXISTS (SELECT 1 FROM ScanDetails D WHERE D.ScanId = @ScanId AND D.TagNo = S.TagNo)
END
GO
-- The same for tags read by tag number (older labels without an RFID of their own).
CREATE PROCEDURE dbo.OldProcessScanDetails
    @ScanId int,
    @RackNo int = NULL
AS
BEGIN
    DECLARE @read nvarchar(max), @BranchId int
    SELECT @read = ',' + REPLACE(ISNULL(UserId, ''), ' ', '') + ',', @BranchId = BranchId FROM Scans WHERE StockCheckNo = @ScanId

    INSERT INTO ScanDetails (ScanId, TagNo, ItemId, NetWeight, WastePerGm, WastePercent, Qty, Pieces, Karat, Description,
        ScanDate, Status, BranchId, UserId)
    SELECT @ScanId, S.TagNo, S.ItemId, S.NetWeight, S.WastePerGm, S.WastePercent, S.Qty, S.Pieces, S.Karat, S.Description,
        GETDATE(), 'Scan', ISNULL(@BranchId, S.BranchId), 'RFID'
    FROM Stocks S
    WHERE S.Status = 'Available'
      AND CHARINDEX(',' + S.TagNo + ',', @read) > 0
      AND (@RackNo IS NULL OR S.UniqueId = @RackNo)
      AND NOT EXISTS (SELECT 1 FROM ScanDetails D WHERE D.ScanId = @ScanId AND D.TagNo = S.TagNo)
END
GO

-- ===== Procedures: employee/manager users and product back-ups (UsersControl, BackUpControl) =====

CREATE PROCEDURE dbo.sp_loginEmployeeOrManager
    @Email varchar(100)
AS
BEGIN
    SELECT Id, EmployeId, ManagerId, Email, Password, Active, Role
    FROM SystemUsers WHERE Email = @Email AND Active = 1
END
GO
-- Two result sets: the manager, then his work centres as 'id,''' (the caller keeps the text
-- before the apostrophe and concatenates, giving '3,7,').
CREATE PROCEDURE dbo.sp_selectWorkCenterId
    @ManagerId int
AS
BEGIN
    SELECT Id, Name FROM Managers WHERE Id = @ManagerId
    SELECT CAST(Id AS varchar(10)) + ',''' AS CenterId FROM WorkCenters WHERE ManagerId = @ManagerId ORDER BY Id
END
GO
CREATE PROCEDURE dbo.sp_insert_or_updateUsers
    @EmployeId int = NULL,
    @ManagerId int = NULL,
    @Email varchar(100) = NULL,
    @Password varchar(100) = NULL,
    @Active int = 1,
    @Role int = 0,
    @UserId int = NULL
AS
BEGIN
    IF EXISTS (SELECT 1 FROM SystemUsers WHERE Id = @UserId)
        UPDATE SystemUsers SET EmployeId = @EmployeId, ManagerId = @ManagerId, Email = @Email,
            Password = @Password, Active = @Active, Role = @Role
        WHERE Id = @UserId
    ELSE
        INSERT INTO SystemUsers (EmployeId, ManagerId, Email, Password, Active, Role)
        VALUES (@EmployeId, @ManagerId, @Email, @Password, @Active, @Role)
END
GO
CREATE PROCEDURE dbo.sp_selectUserInf
    @UserId int
AS
BEGIN
    SELECT U.Id, ISNULL(U.EmployeId, 0) AS EmployeKey, ISNULL(U.ManagerId, 0) AS ManagerKey, U.Email, U.Password,
           U.EmployeId, U.ManagerId, U.Active, U.Role, E.Name AS EmployeName, E.LastName AS EmployeLastName, M.Name AS ManagerName
    FROM SystemUsers U
    LEFT JOIN Employes E ON E.Id = U.EmployeId
    LEFT JOIN Managers M ON M.Id = U.ManagerId
    WHERE U.Id = @UserId
END
GO
CREATE PROCEDURE dbo.sp_selectUserByRole
    @Role int
AS
BEGIN
    SELECT U.Id, ISNULL(U.EmployeId, 0) AS EmployeKey, ISNULL(U.ManagerId, 0) AS ManagerKey, U.Email, U.Password,
           U.EmployeId, U.ManagerId, U.Active, U.Role, E.Name AS EmployeName, E.LastName AS EmployeLastName, M.Name AS ManagerName
    FROM SystemUsers U
    LEFT JOIN Employes E ON E.Id = U.EmployeId
    LEFT JOIN Managers M ON M.Id = U.ManagerId
    WHERE U.Role = @Role
    ORDER BY U.Id
END
GO
CREATE PROCEDURE dbo.sp_selectUserPerson
    @Role int,
    @PersonId int
AS
BEGIN
    SELECT U.Id, ISNULL(U.EmployeId, 0) AS EmployeKey, ISNULL(U.ManagerId, 0) AS ManagerKey, U.Email, U.Password,
           U.EmployeId, U.ManagerId, U.Active, U.Role, E.Name AS EmployeName, E.LastName AS EmployeLastName, M.Name AS ManagerName
    FROM SystemUsers U
    LEFT JOIN Employes E ON E.Id = U.EmployeId
    LEFT JOIN Managers M ON M.Id = U.ManagerId
    WHERE U.Role = @Role AND (U.EmployeId = @PersonId OR U.ManagerId = @PersonId)
END
GO
-- Used by UsersControl.changePassword: stores the new hash.
CREATE PROCEDURE dbo.sp_selectUser
    @Id int,
    @Password varchar(100)
AS
BEGIN
    UPDATE SystemUsers SET Password = @Password WHERE Id = @Id
END
GO
-- EmployeControl.getEmploye / ManagerControl.getManager (called by UsersControl for a user's
-- employee or manager).
CREATE PROCEDURE dbo.sp_selectEmploye
    @Id int
AS
BEGIN
    SELECT Id, Name, LastName FROM Employes WHERE Id = @Id
END
GO
CREATE PROCEDURE dbo.sp_selectManager
    @Id int
AS
BEGIN
    SELECT Id, Name FROM Managers WHERE Id = @Id
END
GO
CREATE PROCEDURE dbo.sp_selectBackupAllRoles
    @View int = 100,
    @Status int = 0,
    @Role int = NULL
AS
BEGIN
    SELECT TOP (@View) P.ProdId, P.Name, P.City, P.State, P.BrandName, B.Status, P.Visib
    FROM ProductBackups B
    INNER JOIN Products P ON P.ProdId = B.ProdId
    WHERE B.Status = @Status AND (@Role IS NULL OR @Role = 0 OR B.Role = @Role)
    ORDER BY B.RequestDate DESC
END
GO
CREATE PROCEDURE dbo.sp_selectProductByrequestStatus
    @Status int,
    @From datetime,
    @To datetime
AS
BEGIN
    SELECT COUNT(*) AS Requests FROM ProductBackups WHERE Status = @Status AND RequestDate >= @From AND RequestDate <= @To
END
GO
CREATE PROCEDURE dbo.sp_deleteBackup
    @ReqId int
AS
BEGIN
    DELETE FROM Products WHERE ProdId IN (SELECT ProdId FROM ProductBackups WHERE ReqId = @ReqId)
    DELETE FROM ProductBackups WHERE ReqId = @ReqId
END
GO
CREATE PROCEDURE dbo.sp_updateBackupStat
    @ProdStat int,
    @RequestId int
AS
BEGIN
    UPDATE ProductBackups SET Status = @ProdStat WHERE ReqId = @RequestId
END
GO

-- ===== Seed rows of a fresh install =====
-- Logins (BCrypt hashes): admin / Admin@12345 (role Admin) and shopuser01 / Shop@12345 (the
-- online-shop user that SaleController.OnlineOrder.cs looks up by name).
DECLARE @BranchId int, @AdminId nvarchar(128), @ShopId nvarchar(128), @RoleId nvarchar(128)
SET @AdminId = 'a0c6f3e2-3b61-4d4e-9a51-0a3f7b2c1d01'
SET @ShopId = 'a0c6f3e2-3b61-4d4e-9a51-0a3f7b2c1d02'
SET @RoleId = 'b5d2e8a1-6c47-4f0b-8e13-2d9c4a6b7e01'

IF NOT EXISTS (SELECT 1 FROM Branches)
    INSERT INTO Branches (name, address, phoneNo, deleteStatus) VALUES (N'Main Branch', N'', N'', 0)
SELECT @BranchId = MIN(id) FROM Branches

IF NOT EXISTS (SELECT 1 FROM [Role] WHERE Name = N'Admin')
    INSERT INTO [Role] (Id, Name) VALUES (@RoleId, N'Admin')
IF NOT EXISTS (SELECT 1 FROM [Role] WHERE Name = N'SalesMan')
    INSERT INTO [Role] (Id, Name) VALUES ('b5d2e8a1-6c47-4f0b-8e13-2d9c4a6b7e02', N'SalesMan')
SELECT @RoleId = Id FROM [Role] WHERE Name = N'Admin'

IF NOT EXISTS (SELECT 1 FROM [User] WHERE UserName = N'admin')
    INSERT INTO [User] (Id, UserName, PasswordHash, BranchId, Role)
    VALUES (@AdminId, N'admin', N'$2a$11$aGpTfy4rgjm//9ausezLQOBuD1y3UhaBgjKsGcCDyRSs/mZaVsg2u', @BranchId, N'Admin')
IF NOT EXISTS (SELECT 1 FROM [User] WHERE UserName = N'shopuser01')
    INSERT INTO [User] (Id, UserName, PasswordHash, BranchId, Role)
    VALUES (@ShopId, N'shopuser01', N'$2a$11$eXXrnTA8wkEJEIIrEldyaup5.h6p9WoW5KRUMhj3UplHeDbqn2Y3m', @BranchId, N'SalesMan')
SELECT @AdminId = Id FROM [User] WHERE UserName = N'admin'
IF NOT EXISTS (SELECT 1 FROM UserRole WHERE UserId = @AdminId AND RoleId = @RoleId)
    INSERT INTO UserRole (UserId, RoleId) VALUES (@AdminId, @RoleId)

IF NOT EXISTS (SELECT 1 FROM MenuMasters WHERE User_Roll = N'Admin')
    INSERT INTO MenuMasters (User_Roll, BranchId, UserId) VALUES (N'Admin', @BranchId, @AdminId)
IF NOT EXISTS (SELECT 1 FROM MenuMasters WHERE User_Roll = N'SalesMan')
    INSERT INTO MenuMasters (User_Roll, BranchId, UserId) VALUES (N'SalesMan', @BranchId, @AdminId)
-- Route permissions of the roles (RoleController reads them; nothing in the code writes them).
IF NOT EXISTS (SELECT 1 FROM UserPermissions)
BEGIN
    INSERT INTO UserPermissions (RoleName, Route, Permission, BranchId, UserId) VALUES (N'Admin', N'/dashboard', N'Full', @BranchId, @AdminId)
    INSERT INTO UserPermissions (RoleName, Route, Permission, BranchId, UserId) VALUES (N'Admin', N'/sale', N'Full', @BranchId, @AdminId)
    INSERT INTO UserPermissions (RoleName, Route, Permission, BranchId, UserId) VALUES (N'Admin', N'/purchase', N'Full', @BranchId, @AdminId)
    INSERT INTO UserPermissions (RoleName, Route, Permission, BranchId, UserId) VALUES (N'SalesMan', N'/sale', N'View', @BranchId, @AdminId)
END

IF NOT EXISTS (SELECT 1 FROM SoftwareSettings)
    INSERT INTO SoftwareSettings (settingDetail, BranchId, UserId)
    VALUES (N'{"fivedigittag":false,"StoneNameWithDollarRate":false}', @BranchId, @AdminId)

-- Chart of accounts: heads, the parents the code names by code or by type name, account types.
IF NOT EXISTS (SELECT 1 FROM HeadAccounts)
BEGIN
    INSERT INTO HeadAccounts (HeadCode, HeadName) VALUES (1, N'Assets')
    INSERT INTO HeadAccounts (HeadCode, HeadName) VALUES (2, N'Liabilities')
    INSERT INTO HeadAccounts (HeadCode, HeadName) VALUES (3, N'Expenses')
    INSERT INTO HeadAccounts (HeadCode, HeadName) VALUES (4, N'Revenue')
    INSERT INTO HeadAccounts (HeadCode, HeadName) VALUES (5, N'Capital')
END
IF NOT EXISTS (SELECT 1 FROM MainHeadAccounts)
BEGIN
    INSERT INTO MainHeadAccounts (MainHeadName) VALUES (N'Assets')
    INSERT INTO MainHeadAccounts (MainHeadName) VALUES (N'Liabilities')
    INSERT INTO MainHeadAccounts (MainHeadName) VALUES (N'Expenses')
    INSERT INTO MainHeadAccounts (MainHeadName) VALUES (N'Revenue')
    INSERT INTO MainHeadAccounts (MainHeadName) VALUES (N'Capital')
END
IF NOT EXISTS (SELECT 1 FROM ParentAccounts)
BEGIN
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (1, N'1-001', N'Current Asset')
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (1, N'1-002', N'Customer')
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (2, N'2-001', N'Supplier')
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (2, N'2-002', N'Worker')
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (3, N'3-001', N'Employee')
    INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (3, N'3-004', N'Salaries')
END
IF NOT EXISTS (SELECT 1 FROM AccountTypes)
BEGIN
    INSERT INTO AccountTypes (Name, HeadCode, IsActive, CreatedOn) VALUES (N'Customer', 1, 1, GETDATE())
    INSERT INTO AccountTypes (Name, HeadCode, IsActive, CreatedOn) VALUES (N'Supplier', 2, 1, GETDATE())
    INSERT INTO AccountTypes (Name, HeadCode, IsActive, CreatedOn) VALUES (N'Worker', 2, 1, GETDATE())
    INSERT INTO AccountTypes (Name, HeadCode, IsActive, CreatedOn) VALUES (N'Employee', 3, 1, GETDATE())
END
-- Ledger accounts the code uses by fixed code: cash in hand (also the trading dashboard's cash),
-- gold in hand, and the salaries account of the salary vouchers.
IF NOT EXISTS (SELECT 1 FROM ChildAccounts WHERE ChildCode = N'1-001-00001')
    INSERT INTO ChildAccounts (HeadCode, ParentCode, ChildCode, ChildName, Address, OpeningCash, OpeningGold, Status,
        AccountTypeId, TypeName, Description, ShopId, IsActive, CreatedOn, BranchId, UserId)
    VALUES (1, N'1-001', N'1-001-00001', N'CASH In Hand', N'', 0, 0, N'Available', 0, N'Current Asset', N'', 0, 1, GETDATE(), 0, @AdminId)
IF NOT EXISTS (SELECT 1 FROM ChildAccounts WHERE ChildCode = N'1-001-00002')
    INSERT INTO ChildAccounts (HeadCode, ParentCode, ChildCode, ChildName, Address, OpeningCash, OpeningGold, Status,
        AccountTypeId, TypeName, Description, ShopId, IsActive, CreatedOn, BranchId, UserId)
    VALUES (1, N'1-001', N'1-001-00002', N'GOLD In Hand', N'', 0, 0, N'Available', 0, N'Current Asset', N'', 0, 1, GETDATE(), 0, @AdminId)
IF NOT EXISTS (SELECT 1 FROM ChildAccounts WHERE ChildCode = N'3-004-00001')
    INSERT INTO ChildAccounts (HeadCode, ParentCode, ChildCode, ChildName, Address, OpeningCash, OpeningGold, Status,
        AccountTypeId, TypeName, Description, ShopId, IsActive, CreatedOn, BranchId, UserId)
    VALUES (3, N'3-004', N'3-004-00001', N'Salaries', N'', 0, 0, N'Available', 0, N'Salaries', N'', 0, 1, GETDATE(), 0, @AdminId)
GO
