using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    /// <summary>
    /// Bills, report pages, backup and the raw SQL helpers, opened as a browser or client opens
    /// them. The report renderer is the Crystal/ReportViewer stand-in: its PDF lists the report
    /// file, the parameters and the rows of the data the page handed to it.
    /// </summary>
    public class ReportsTests
    {
        const string Dates = "fromDate=2026-01-01&toDate=2026-12-31&branchId=1";

        /// <summary>The lines of the stand-in's PDF (each a plain "(text) Tj" string), trimmed and joined by spaces.</summary>
        static string Pdf(string page)
        {
            var r = Api.Send(HttpMethod.Get, page, anonymous: true);
            Assert.True(r.Status == HttpStatusCode.OK && r.Body.StartsWith("%PDF"), page + ": " + r.Body.Substring(0, Math.Min(300, r.Body.Length)));
            return string.Join(" ", Regex.Matches(r.Body, @"\(((?:\\.|[^\\)])*)\) Tj").Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1").TrimEnd()));
        }

        static string Html(string page)
        {
            var r = Api.Send(HttpMethod.Get, page, anonymous: true);
            Assert.Equal(HttpStatusCode.OK, r.Status);
            return r.Body;
        }

        /// <summary>A new party (1 customer, 2 supplier) through api/account/add, in the shape the bills take.</summary>
        static JObject Party(int typeId)
        {
            JToken a = Api.Post("api/account/add", new { Name = Api.Unique("Rp" + typeId + "-"), MobileNo = "", update = 1, AccountTypes = new { AccountTypeId = typeId, HeadCode = typeId, Name = typeId == 1 ? "Customer" : "Supplier" } })["data"];
            return new JObject { ["ChildCode"] = a["ChildCode"], ["ChildName"] = a["Name"], ["AccountMasters"] = new JObject { ["AccountMasterId"] = a["AccountMasterId"] } };
        }

        /// <summary>A new item and two tags of it (4.5 g priced 900, 6 g priced 1200).</summary>
        static string[] Tags()
        {
            string abb = "P" + Api.Unique("").Substring(3), name = "It" + abb;
            Api.Post("api/items/saveItem", new { ItemName = name, Abbreviation = abb, update = 0 });
            var tags = new[] { abb + "-1", abb + "-2" };
            Api.Post("api/stocks/add", new
            {
                update = 0,
                StockList = tags.Select((t, i) => new { TagNo = t, Item = new { ItemName = name }, NetWeight = 4.5m + 1.5m * i, Karat = "22K", ItemType = "Gold", Qty = 1, ItemPrice = 900 + 300 * i, Status = "Available", Description = "card " + t, StockDate = "2026-01-10", StoneDetails = new object[0], Images = new object[0] })
            });
            return tags;
        }

        static object Payments => new { CurrencyDetails = new object[0], GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0] };

        /// <summary>Sells both tags to the customer for 2100 (nothing received); returns the sale number.</summary>
        static int Sell(JObject customer, string[] tags) =>
            (int)Api.Post("api/sale/saveSale", new
            {
                Update = 0, SalesDate = "2026-01-10", BillNo = "", TotalQty = 2, TotalWeight = 10.5, TotalPrice = 2100, NetPrice = 2100, BillinCash = 2100, CashBalance = 2100,
                ChildAccounts = customer, paymentVm = Payments,
                SalesDetails = tags.Select((t, i) => new { SType = "Sale", TagNo = t, ItemName = "Ring", ItemType = "Gold", Karat = "22K", Qty = 1, NetWeight = 4.5m + 1.5m * i, TWeight = 4.5m + 1.5m * i, ItemRate = 200, ItemPrice = 900 + 300 * i, TotalPrice = 900 + 300 * i, SaleType = "Gold" })
            })["val"];

        /// <summary>Buys two lines (items a, b) from the supplier; stoneDetails null is the client slip the save fails on.</summary>
        static HttpStatusCode Buy(JObject supplier, string a, string b, bool stoneDetails = true) =>
            Api.Send(HttpMethod.Post, "api/purchase/savePurchase", new
            {
                Update = 0, PurchaseDate = "2026-01-10", BillNo = "", TotalQty = 2, TotalWeight = 15, TotalPrice = 3000, BillinCash = 3000, CashBalance = 3000,
                ChildAccounts = supplier, StoneDetails = stoneDetails ? new object[0] : null, paymentVm = Payments,
                PurcahseDetails = new[] { a, b }.Select((n, i) => new { PStatus = "Purchase", BranchId = 1, Image = "", ItemName = n, ItemType = "Gold", Karat = "22K", Quantity = 1, GrossWeight = 5 + 5 * i, NetWeight = 5 + 5 * i, ItemRate = 200, TotalPrice = 1000 + 1000 * i })
            }).Status;

        /// <summary>Runs SQL through POST api/Stocks?query=, which answers the StockNo column plus 1.</summary>
        static int Transid(string sql) => (int)Api.Post("api/Stocks?query=" + Uri.EscapeDataString(sql), null);

        [Fact]
        public void J51_BillPages()
        {
            // a failed save (no stone list) uses up a purchase id, so the bill's number and id differ
            JObject supplier = Party(2), customer = Party(1);
            string a = Api.Unique("PbA"), b = Api.Unique("PbB");
            Assert.Equal(HttpStatusCode.InternalServerError, Buy(supplier, a, b, stoneDetails: false));
            Assert.Equal(HttpStatusCode.OK, Buy(supplier, a, b));
            int purchaseNo = (int)Api.Get("api/purchase/purchaseMax");
            string bill = Html("Print/PurchaseBill/" + purchaseNo);
            Assert.Contains((string)supplier["ChildName"], bill);
            Assert.Contains($"<td>{a}</td>", bill);
            Assert.Contains($"<td>{b}</td>", bill);
            Assert.Contains("Purchase not found.", Html("Print/PurchaseBill/99999999"));

            string[] tags = Tags();
            int saleNo = Sell(customer, tags);
            bill = Html("Print/SaleBill/" + saleNo);
            Assert.True(bill.IndexOf(tags[0]) > 0 && bill.IndexOf(tags[0]) < bill.IndexOf(tags[1]), bill);
            Assert.Contains("Amount in words: Two Thousand One Hundred", bill);
            Assert.Contains("Sale not found.", Html("Print/SaleBill/99999999"));

            // no job writes orders (another front end does): the order test's helper writes one
            int orderNo = OrdersWorkersVouchersTests.NewOrder(customer["ChildCode"], 5000, 1000);
            bill = Html("Print/OrderBill/" + orderNo);
            Assert.Contains($"<td>OL{orderNo}-1</td>", bill);
            Assert.Contains((string)customer["ChildName"], bill);
            Assert.Contains("Amount in words: Five Thousand", bill);

            Assert.Contains("<h1>Home Page</h1>", Html(""));
        }

        [Fact]
        public void J52_PurchaseReports()
        {
            Assert.StartsWith("Report: Purchase.rpt Parameters @ItemId = 3 @karat = 0 @ItemType = @DFrom = 2026-01-01 @DTo = 2026-12-31 @AccCode = 2-001-00001 @BillBook = @PurchaseNofrom = 0 @PurchaseNoto = 0 @BranchId = 1",
                Pdf($"Rpt/Purchase.aspx?selectionType=purchaseSelection&item=3&accountCode=2-001-00001&ItemType=null&{Dates}"));
            Assert.Contains("@PurchaseNofrom = 2 @PurchaseNoto = 5", Pdf($"Rpt/Purchase.aspx?selectionType=purchaseRange&fromBill=2&toBill=5&ItemType=Silver&{Dates}").Replace("Report: SilverPurchase.rpt", ""));
            foreach (var v in new[] { "PurchaseSummaryKarat:PurchseSummryByKarat", "PurchaseSummaryItem:PurchseSummryByItem", "purchaseBulk:PurchaseBulk" })
                Assert.Equal($"Report: {v.Split(':')[1]}.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Purchase.aspx?selectionType={v.Split(':')[0]}&{Dates}"));
            foreach (var v in new[] { "purchaseEdit:PurchaseEdit", "purchaseDelete:PurchaseDelete", "purchaseReturn:PurchaseReturn" })
                Assert.Equal($"Report: {v.Split(':')[1]}.rpt Parameters @BranchId = 1", Pdf($"Rpt/Purchase.aspx?selectionType={v.Split(':')[0]}&branchId=1"));

            // the bill: rows of PurchaseBillRpt in the order entered; p/n step to the bills around it
            JObject supplier = Party(2);
            string a = Api.Unique("PrA"), b = Api.Unique("PrB");
            Assert.Equal(HttpStatusCode.OK, Buy(supplier, a, b));
            int no = (int)Api.Get("api/purchase/purchaseMax");
            string bill = Pdf($"Rpt/Purchase.aspx?selectionType=purchaseBill&fromBill={no}&branchId=1");
            Assert.Contains("Data: PurchaseBillRpt (2 rows)", bill);
            Assert.True(bill.IndexOf($"| {a} |") > 0 && bill.IndexOf($"| {a} |") < bill.IndexOf($"| {b} |"), bill);
            Assert.Contains($"{no} | ", Pdf($"Rpt/Purchase.aspx?selectionType=purchaseBill&fromBill={no + 1}&billStatus=p&branchId=1"));
            Assert.Contains($"| {a} |", Pdf($"Rpt/Purchase.aspx?selectionType=purchaseBill&fromBill={no - 1}&billStatus=n&branchId=1"));
            Assert.Contains($"| {a} |", Pdf($"Rpt/Purchase.aspx?selectionType=purchaseBillBook&fromBill=null&billBook={no}&branchId=1"));
            Assert.Contains($"| {a} |", Pdf($"Rpt/Purchase.aspx?selectionType=purchaseBillBook&billBook={no}&branchId=1"));
            Assert.Contains("Data: PurchaseBillRpt (0 rows)", Pdf("Rpt/Purchase.aspx?selectionType=purchaseBill&fromBill=99999999&branchId=1"));
            Assert.StartsWith("Error generating report: Input string", Html("Rpt/Purchase.aspx?selectionType=purchaseBillBook&fromBill=null&billBook=abc"));
            Assert.StartsWith("Invalid Selection Type", Html("Rpt/Purchase.aspx?selectionType=other"));
        }

        [Fact]
        public void J53_SaleReports()
        {
            JObject customer = Party(1);
            string[] tags = Tags();
            int saleNo = Sell(customer, tags);

            // the register (BrandName Daltafen: rows from SaleReports); karat 0 is "any karat"
            string register = Pdf($"Rpt/Sale.aspx?selectionType=completeSale&accountCode={customer["ChildCode"]}&{Dates}");
            Assert.StartsWith("Report: SaleReport.rpt Data: SaleReports (2 rows)", register);
            Assert.Contains($"{saleNo} | {customer["ChildName"]} | {tags[1]} | Ring | 22K | 6.000 | 6.000 | 200.000 | 1200.000 |", register);
            Assert.Contains("(0 rows)", Pdf($"Rpt/Sale.aspx?selectionType=completeSale&accountCode={customer["ChildCode"]}&fromDate=2026-02-01&toDate=2026-12-31&branchId=1"));
            Assert.StartsWith("Report: SilverSaleReport.rpt Data: SaleReports (0 rows)", Pdf($"Rpt/Sale.aspx?selectionType=saleSelection&ItemType=Silver&accountCode={customer["ChildCode"]}&{Dates}"));
            Assert.StartsWith("Error generating report: SqlDateTime overflow", Html("Rpt/Sale.aspx?selectionType=completeSale&branchId=1"));

            foreach (var v in new[] { "saleSummaryKarat:Sale/SaleSummryByKarat", "saleSummaryItem:Sale/SaleSummryByItem", "saleSummarySaleType:Sale/SaleSummryByType", "saleReceiveable:Sale/SaleReceiveableRpt", "saleSplit:SaleSplit", "saleEdit:Sale/SaleEdit", "saleDelete:Sale/SaleDelete" })
                Assert.Equal($"Report: {Path.GetFileName(v.Split(':')[1])}.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Sale.aspx?selectionType={v.Split(':')[0]}&{Dates}"));
            Assert.Equal("Report: SalesProfitLose.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @saleMenAccountCode = 3-001-00001 @BranchId = 1", Pdf($"Rpt/Sale.aspx?selectionType=saleProfitLoss&saleMenAccountCode=3-001-00001&{Dates}"));
            Assert.Equal("Report: SaleReturn.rpt Parameters @BranchId = 1", Pdf("Rpt/Sale.aspx?selectionType=saleReturn&branchId=1"));

            // the bill (isDataset 1: rows from SaleBillRpt, lines in the order entered); p steps back
            string bill = Pdf($"Rpt/Sale.aspx?selectionType=saleBill&fromBill={saleNo}&branchId=1");
            Assert.StartsWith("Report: SaleBillRpt.rpt Data: SaleBillRpt (2 rows)", bill);
            Assert.True(bill.IndexOf(tags[0]) > 0 && bill.IndexOf(tags[0]) < bill.IndexOf(tags[1]), bill);
            Assert.StartsWith("Report: SSaleBillRpt.rpt Data: SaleBillRpt (2 rows)", Pdf($"Rpt/Sale.aspx?selectionType=saleBill&fromBill={saleNo}&billStatus=small&branchId=1"));
            Assert.DoesNotContain(tags[0], Pdf($"Rpt/Sale.aspx?selectionType=saleBill&fromBill={saleNo}&billStatus=p&branchId=1"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Sale.aspx?selectionType=other"));
        }

        [Fact]
        public void J54_ScrapAndRepairReports()
        {
            // saleType is compared with the URL-encoded text, so the client sends %20 encoded again
            Assert.Equal("Report: ScrapGoldLedger.rpt Parameters @karat = 22 @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Sale.aspx?selectionType=completeSale&saleType=Scrap%20Gold&karat=22&{Dates}"));
            Assert.Equal("Report: ScrapGoldBarLedger.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Sale.aspx?selectionType=saleSelection&saleType=Scrap%20Gold%20Bar&{Dates}"));
            Assert.Equal("Report: Repairing.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Sale.aspx?selectionType=completeSale&saleType=Repairing&{Dates}"));
            // a range without bill numbers writes nothing
            Assert.DoesNotContain("%PDF", Html("Rpt/Sale.aspx?selectionType=saleRange&fromBill=x&saleType=Repairing"));

            Assert.Equal("Report: RepairingBillRpt.rpt Parameters @RepairingNo = 7", Pdf("Rpt/Repairing.aspx?selectionType=repairBill&fromBill=7"));
            // p from 1 finds no bill 0 and stops there; n past the last bill keeps the number
            Assert.Equal("Report: RepairingBillRpt.rpt Parameters @RepairingNo = 0", Pdf("Rpt/Repairing.aspx?selectionType=repairBill&fromBill=1&billStatus=p"));
            Assert.Equal("Report: RepairingBillRpt.rpt Parameters @RepairingNo = 99999999", Pdf("Rpt/Repairing.aspx?selectionType=repairBill&fromBill=99999999&billStatus=n"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Repairing.aspx?selectionType=other"));
        }

        [Fact]
        public void J55_SampleReports()
        {
            Assert.Equal("Report: SampleReport.rpt Parameters @ItemId = 3 @Karat = 22 @ItemType = Gold @DFrom = 2026-01-01 @DTo = 2026-12-31 @DesignNo = @DesignId = 0 @AccountCode = 1-002-00001 @SaleMenCode = @WeightFrom = 0 @WeightTo = 0 @SampleType = Return Text objects Text11 = Sample Return Report",
                Pdf($"Rpt/Sample.aspx?selectionType=sampleReturn&item=3&karat=22&itemType=Gold&accountCode=1-002-00001&sampleType=Return&{Dates}"));
            Assert.EndsWith("@SampleType = Text objects Text11 = Sample Report", Pdf($"Rpt/Sample.aspx?selectionType=completeSample&{Dates}"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Sample.aspx?selectionType=other"));
        }

        [Fact]
        public void J56_StockReports()
        {
            const string detail = "@ItemId = 3 @designId = 0 @DesignNo = @StockNo = 0 @karat = 22 @ItemType = {0} @WorkerChildCode = @DFrom = 2026-01-01 @DTo = 2026-12-31 @fromWeight = 1.5 @toWeight = 0 @BranchId = 1";
            foreach (var v in new[] { "Gold:Stock", "Silver:StockSilver", "Stock-Transfer:StockTransfer" })
                Assert.Equal($"Report: {v.Split(':')[1]}.rpt Parameters " + string.Format(detail, v.Split(':')[0]), Pdf($"Rpt/Stock.aspx?selectionType=detailStock&itemType={v.Split(':')[0]}&item=3&karat=22&fromWeight=1.5&{Dates}"));
            foreach (var v in new[] { "StockGoldBalance", "Scrap-Transfer:ScrapTransfer", "Galai" })
                Assert.Equal($"Report: {v.Split(':').Last()}.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Stock.aspx?selectionType=detailStock&itemType={v.Split(':')[0]}&{Dates}"));
            Assert.Equal("Report: TagList.rpt Parameters @BranchId = 1 @ItemId = 3", Pdf("Rpt/Stock.aspx?selectionType=tagList&item=3&branchId=1"));
            Assert.Equal("Report: RateCalculator.rpt Parameters @NetWeight = 10.5 @Kaat = 1 @PureWeight = 9.5 @ItemRate = 200 @ItemPrice = 1900", Pdf("Rpt/Stock.aspx?selectionType=stockCalculator&NetWeight=10.5&Kaat=1&PureWeight=9.5&ItemRate=200&ItemPrice=1900"));
            Assert.Equal("Report: CompleteStockRpt.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Stock.aspx?selectionType=completeStock&{Dates}"));
            Assert.Equal("Report: StockCom.rpt Parameters @datef = 2026-01-01 @datet = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Stock.aspx?selectionType=comprehensiveStock&{Dates}"));
            Assert.Equal("Report: StockDamage.rpt Parameters @ItemId = 3 @DFrom = 2026-01-01 @DTo = 2026-12-31 @DesignNo = D1 @WeightFrom = 0 @WeightTo = 9 @BranchId = 1", Pdf($"Rpt/Stock.aspx?selectionType=stockDamage&item=3&designNo=D1&toWeight=9&{Dates}"));
            Assert.Equal("Report: CompleteStockKarat_ItemRpt.rpt Parameters @karat = 22 @ItemId = 3 @BranchId = 1", Pdf("Rpt/Stock.aspx?selectionType=completeStockKarat&karat=22&item=3&branchId=1"));
            Assert.Equal("Report: StockSummary.rpt Parameters @Karat = 22 @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Stock.aspx?selectionType=completeStockSummary&karat=22&{Dates}"));
            Assert.Equal("Report: StockEdit.rpt Parameters @TagNo = EDT0042 @BranchId = 1", Pdf("Rpt/Stock.aspx?selectionType=stockEdit&TagNo=EDT0042&branchId=1"));
            Assert.Equal("Report: StockCheck.rpt Parameters @ScanId = 4 @ItemId = 3 @RackNo = 2 @BranchId = 1", Pdf("Rpt/Stock.aspx?selectionType=stockCheck&ScanNo=4&item=3&rackNo=2&branchId=1"));

            // the card and the history show the rows of a tag made and sold through the jobs
            string[] tags = Tags();
            string card = Pdf("Rpt/Stock.aspx?selectionType=cardreport&TagNo=" + tags[1]);
            Assert.StartsWith("Report: CardReport.rpt Data: CardReport (1 rows)", card);
            Assert.Contains($"{tags[1]} | ", card);
            Assert.Contains("| Gold | 22K | 1.000 | 0.000 | 6.000 |", card);
            Assert.Contains("| 1200.000 | card " + tags[1] + " | 2026-01-10 | Available |", card);
            Assert.Contains("(0 rows)", Pdf("Rpt/Stock.aspx?selectionType=cardreport&TagNo=NoSuchTag"));
            int saleNo = Sell(Party(1), tags);
            string history = Pdf("Rpt/Stock.aspx?selectionType=tagHistory&TagNo=" + tags[0]);
            Assert.StartsWith("Report: TagHistory.rpt Data: TagHistory (2 rows)", history);
            Assert.Contains($"2026-01-10 | Tagged |", history);
            Assert.Contains($"| Sold | {saleNo} |", history);
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Stock.aspx?selectionType=other"));
        }

        [Fact]
        public void J57_AccountReportsAndVoucherBill()
        {
            Assert.Equal("Report: Trans_LogRpt.rpt Parameters @ChildCode = 1-001-00001 @DFrom = 2026-01-01 @DTo = 2026-12-31", Pdf($"Rpt/Transation.aspx?selectionType=transaction&accountCode=1-001-00001&{Dates}"));
            Assert.Equal("Report: CustomersList.rpt", Pdf("Rpt/Transation.aspx?selectionType=CustomersList"));
            Assert.Equal("Report: GoldPurchaseSale.rpt Parameters @ChildCode = 1-002-00001 @DFrom = 2026-01-01 @DTo = 2026-12-31", Pdf($"Rpt/Transation.aspx?selectionType=GoldPurchaseSale&accountCode=1-002-00001&{Dates}"));
            Assert.Equal("Report: DeletedVouchers.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Transation.aspx?selectionType=GoldPurchaseSale&accountCode=Deleted%20Vouchers&{Dates}"));
            Assert.Equal("Report: TrailBalance.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31", Pdf($"Rpt/Transation.aspx?selectionType=GoldPurchaseSale&accountCode=TrailBalance&{Dates}"));
            Assert.Equal("Report: DailyReport.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Transation.aspx?selectionType=DailyReport&{Dates}"));
            Assert.Equal("Report: cashCRCP.rpt Parameters @DFrom = 2026-01-01 @DTo = 2026-12-31 @BranchId = 1", Pdf($"Rpt/Transation.aspx?selectionType=cashCRCP&{Dates}"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Transation.aspx?selectionType=other"));

            Assert.Equal("Report: VoucherBill.rpt Parameters @BillNo = 12 @BranchId = 1", Pdf("Rpt/Payment.aspx?selectionType=voucherBill&billNo=12&branchId=1"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Payment.aspx?billNo=12"));
        }

        [Fact]
        public void J58_WorkerReports()
        {
            Assert.Equal("Report: Worker.rpt Parameters @ChildCode = 2-002-00001 @DFrom = 2026-01-01 @DTo = 2026-12-31", Pdf("Rpt/Worker.aspx?selectionType=workerSelection&childCode=2-002-00001&fromDate=2026-01-01&toDate=2026-12-31"));
            Assert.Equal("Report: WorkerBill.rpt Parameters @BillNo = 3", Pdf("Rpt/Worker.aspx?selectionType=workerBill&billNo=3"));
            Assert.Equal("Report: WorkerSummary.rpt", Pdf("Rpt/Worker.aspx?selectionType=workerSummary"));
            Assert.Equal("Report: WorkerList.rpt", Pdf("Rpt/Worker.aspx?selectionType=workerList"));
            Assert.StartsWith("Invalid report selection.", Html("Rpt/Worker.aspx?selectionType=other"));
        }

        [Fact]
        public void J59_ExcelBackup()
        {
            // val 0 makes the day's file once; another value (here 1) writes it again; 10 downloads it
            string item = Api.Unique("BkItem");
            Api.Post("api/items/saveItem", new { ItemName = item, Abbreviation = Api.Unique("B"), update = 0 });
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, "api/backup/CreateBackup?val=10", anonymous: true).Status);
            Assert.Contains((string)Api.Get("api/backup/CreateBackup?val=0")["message"], new[] { "BackedUP", "Backup already exists" });
            Assert.Equal("Backup already exists", (string)Api.Get("api/backup/CreateBackup?val=0")["message"]);
            Assert.Equal("", (string)Api.Get("api/backup/CreateBackup?val=1")["message"]);

            byte[] file;
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Api.Token);
                var r = client.GetAsync(Api.Http + "api/backup/CreateBackup?val=10").Result;
                Assert.Equal($"Jewellery_{DateTime.Now:yyyy-MM-dd}.xlsx", r.Content.Headers.ContentDisposition.FileName);
                file = r.Content.ReadAsByteArrayAsync().Result;
            }
            using (var zip = new ZipArchive(new MemoryStream(file)))
            {
                string Read(string name) { using (var s = new StreamReader(zip.GetEntry(name).Open())) return s.ReadToEnd(); }
                var sheets = Regex.Matches(Read("xl/workbook.xml"), "<sheet name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(38, sheets.Count);
                Assert.Equal(new[] { "Items", "Stocks", "Sales" }, sheets.Take(3));
                Assert.Equal("SampleDetails", sheets.Last());
                string strings = Read("xl/sharedStrings.xml");
                foreach (var text in new[] { "ItemName", "Abbreviation", item, "Main Branch", "Supplier" })
                    Assert.Contains($"<t>{text}</t>", strings);
            }
        }

        [Fact]
        public void J60_RawSqlHelpersAndEmailCheck()
        {
            // transid runs the SQL it is given and answers StockNo + 1 (1 when NULL)
            Assert.Equal(42, Transid("SELECT 41 AS StockNo"));
            Assert.Equal(1, Transid("SELECT NULL AS StockNo"));
            string item = Api.Unique("SqlIt");
            Api.Post("api/items/saveItem", new { ItemName = item, Abbreviation = Api.Unique("Q"), update = 0 });
            Assert.Equal(2, Transid($"SELECT COUNT(*) AS StockNo FROM Items WHERE ItemName = '{item}'"));
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/Stocks?query=SELECT%201%20AS%20x").Status);
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Post, "api/Stocks?query=SELECT%201%20AS%20StockNo", anonymous: true).Status);

            // the query deletes need the caller's transaction, which a request cannot give: nothing runs
            string delete = Uri.EscapeDataString($"DELETE FROM Items WHERE ItemName = '{item}'");
            foreach (var c in new[] { "Order", "Purchases", "Sale", "WorkerDealing", "Stocks" })
                Assert.NotEqual(HttpStatusCode.OK, Api.Send(HttpMethod.Delete, $"api/{c}?query={delete}", new StringContent("", System.Text.Encoding.UTF8, "application/json")).Status);
            Assert.Equal(2, Transid($"SELECT COUNT(*) AS StockNo FROM Items WHERE ItemName = '{item}'"));

            Assert.True((bool)Api.Post("api/Ecom?sEmail=" + Uri.EscapeDataString("a.b@shop.com"), null));
            Assert.False((bool)Api.Post("api/Sale?sEmail=not-an-email", null));
            Assert.True((bool)Api.Post("api/Sale?sEmail=x@y.org", null));
        }
    }
}
