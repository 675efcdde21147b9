using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    public class ShopDashboardTests
    {
        /// <summary>A new item and its tagged stock (api/stocks/add); returns the item's id.</summary>
        static int ItemWithStock(string item, params object[] stock)
        {
            int id = (int)Api.Post("api/items/saveItem", new { ItemName = item, Abbreviation = item, update = 0 })["data"]["ItemId"];
            Api.Post("api/stocks/add", new { update = 0, StockList = stock });
            return id;
        }

        static object Tag(string tag, string item, decimal weight, string karat, string type = "Gold", decimal qty = 1, decimal making = 0, int images = 0) => new
        {
            TagNo = tag, Item = new { ItemName = item }, NetWeight = weight, GrossWeight = weight, TotalWeight = weight, Qty = qty, Pieces = 1,
            Karat = karat, ItemType = type, TotalMaking = making, Status = "Available", StockDate = "2026-01-01", StoneDetails = new object[0],
            Images = Enumerable.Range(0, images).Select(i => new { ImageName = i + ".jpg", IsMain = i == 0 })
        };

        /// <summary>Saves a new gold rate (api/goldRate/saveGoldRate): it is the latest the shops price with.</summary>
        static void GoldRate(double k18, double k21, double k22, double k24) =>
            Api.Post("api/goldRate/saveGoldRate", new { GoldRateId = 0, K18 = k18, K21 = k21, K22 = k22, K24 = k24, P = 1 });

        static JToken Anon(string path) => Api.Get(path, anonymous: true);

        [Fact]
        public void J43_StockCheckScans()
        {
            string u = Api.Unique("R"), t1 = u + "A", t2 = u + "B", rfid1 = "E1" + u, rfid2 = "E2" + u;
            int item = ItemWithStock("Rf" + u, Tag(t1, "Rf" + u, 5.5m, "22"), Tag(t2, "Rf" + u, 3m, "22", qty: 2));
            int rack = (int)(DateTime.Now.Ticks % 100000) + 10;

            // RFID and rack onto the tags; an unknown tag is refused
            Api.Get($"api/stocks/updateRFID?TagNo={t1}&RackNo={rack}&IsUpdate=New&RFID={rfid1}");
            Api.Get($"api/stocks/updateRFID?TagNo={t2}&RackNo={rack}&IsUpdate=Old");
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, $"api/stocks/updateRFID?TagNo=N{u}&RackNo=1&IsUpdate=Old").Status);

            // a hand-held stock check: t1 scanned once, twice is refused
            int no = (int)Api.Get("api/stockcheck/scanMax") + 1;
            object Check(string tag) => new { StockCheckNo = no, ScanId = no, ScanDetails = new[] { new { ScanId = no, TagNo = tag, ItemId = item, NetWeight = 5.5, Qty = 1, Pieces = 1, Karat = "22" } } };
            Api.Post("api/stockcheck/add", Check(t1));
            Assert.Contains("already scanned", Api.Send(HttpMethod.Post, "api/stockcheck/add", Check(t1)).Body);
            Assert.Equal(no, (int)Api.Get("api/stockcheck/scanMax"));
            Assert.Contains(Api.Get("api/stockcheck/scanList"), s => (int)s["ScanId"] == no && (int)s["ItemID"] == item);
            Assert.Equal(new[] { 3m, 1m, 2m }, Qty(item, no));

            // the reader's push (with its token): the tags whose RFID was read join a new completed scan
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Post, "api/custom_model", new { RFID = rfid1 }, anonymous: true).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/custom_model", new { RFID = " " }).Status);
            Assert.True((bool)Api.Post("api/custom_model", new { RFID = rfid1 + "," + rfid2 })["result"]);
            int pushed = (int)Api.Get("api/stockcheck/scanMax");
            Assert.Equal(no + 1, pushed);
            Assert.Equal(1m, Poll(() => Qty(item, pushed)[1], 1m));

            // old labels: the latest scan read tag numbers; only the given rack counts
            Api.Post("api/custom_model", new { RFID = t1 + "," + t2 });
            int last = (int)Api.Get("api/stockcheck/scanMax");
            Api.Get($"api/stocks/getlastScankNo?RackNo={rack + 1}");
            Assert.Equal(0m, Qty(item, last)[1]);
            Assert.Equal(last, (int)Api.Get($"api/stocks/getlastScankNo?RackNo={rack}"));
            Assert.Equal(new[] { 3m, 3m, 0m }, Qty(item, last));

            // t2 gets the second RFID: the latest read of it (new procedure) and the first push, reprocessed, find it
            Api.Post("api/custom_model", new { RFID = rfid2 });
            last = (int)Api.Get("api/stockcheck/scanMax");
            Api.Get($"api/stocks/updateRFID?TagNo={t2}&RackNo={rack}&IsUpdate=New&RFID={rfid2}");
            Assert.Equal(last, (int)Api.Get($"api/stocks/getNewScankNo?RackNo={rack}"));
            Assert.Equal(2m, Qty(item, last)[1]);
            Assert.Equal(HttpStatusCode.NoContent, Api.Send(HttpMethod.Post, "api/Scan?scanId=" + pushed).Status);
            Assert.Equal(new[] { 3m, 3m, 0m }, Qty(item, pushed));
        }

        /// <summary>api/ScanCheckQty: available quantity of the item, scanned quantity, difference.</summary>
        static decimal[] Qty(int item, int scan)
        {
            JToken d = Api.Get($"api/ScanCheckQty?itemId={item}&scanId={scan}")["Data"];
            return new[] { (decimal)d["Weight"], (decimal)d["Quantity"], decimal.Parse((string)d["Status"]) };
        }

        /// <summary>The reader's push is processed in the background: waits a little for the value.</summary>
        static decimal Poll(Func<decimal> read, decimal expected)
        {
            decimal v = read();
            for (int i = 0; i < 40 && v != expected; i++) { Thread.Sleep(250); v = read(); }
            return v;
        }

        [Fact]
        public void J44_ShopCatalogue()
        {
            string u = Api.Unique("S"), name = "Shop" + u, t1 = u + "A", t2 = u + "B", t3 = u + "C";
            GoldRate(16.5, 19.75, 20.5, 22.4);
            Assert.Equal(20.5m, (decimal)Anon("api/e-Com/TodayGoldRate")["K22"]);
            // with nine more tags of another item: the newest twelve are this test's own
            Api.Post("api/items/saveItem", new { ItemName = "Fill" + u, Abbreviation = "Fill" + u, update = 0 });
            int item = ItemWithStock(name, new[] { Tag(t1, name, 2.5m, "22", images: 1), Tag(t2, name, 1.2m, "21", making: 7, images: 2),
                Tag(t3, name, 3m, "18", "Artificial", making: 5) }.Concat(Enumerable.Range(0, 9).Select(i => Tag(u + (char)('D' + i), "Fill" + u, 1, "24"))).ToArray());

            // the product page: weight × karat rate, making only outside Gold/Diamond
            Assert.Equal(51m, (decimal)Anon("api/e-Com/GetStockItem?tagNo=" + t1)["ItemPrice"]);   // 2.5 × 20.5 = 51.25
            JToken p3 = Anon("api/e-Com/GetStockItem?tagNo=" + t3);
            Assert.Equal(54m, (decimal)p3["ItemPrice"]);                                           // 3 × 16.5 + 5
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Get, "api/e-Com/GetStockItem?tagNo=N" + u, anonymous: true).Status);

            // menu: the item under Gold (slot 2) and Artificial (slot 5)
            JToken menu = Anon("api/e-Com/GetEcommerceMenu");
            Assert.Contains(menu[2], m => (int?)m["Id"] == item && (string)m["Item"] == name);
            Assert.Contains(menu[5], m => (int?)m["Id"] == item);

            // related: no making; listing: only tags with images, paged by tag descending
            JToken related = Anon("api/e-Com/RelatedProductItems?ItemName=" + name);
            Assert.Equal(new[] { 49m, 23m, 51m }, new[] { t3, t2, t1 }.Select(t => (decimal)related.Single(s => (string)s["TagNo"] == t)["ItemPrice"]));  // 3 × 16.5, 1.2 × 19.75
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Get, "api/e-Com/RelatedProductItems?ItemName=N" + u, anonymous: true).Status);
            JToken page1 = Anon($"api/e-Com/GetStockByItem?ItemName={name}&pageSize=1&pageNumber=1&ItemType=Gold");
            Assert.Equal(t2, (string)page1.Single()["TagNo"]);
            Assert.Equal(2, page1.Single()["Images"].Count());
            Assert.Equal(t1, (string)Anon($"api/e-Com/GetStockByItem?ItemName={name}&pageSize=1&pageNumber=2&ItemType=Gold").Single()["TagNo"]);
            Assert.Empty(Anon($"api/e-Com/GetStockByItem?ItemName={name}&pageSize=5&pageNumber=1&ItemType=Artificial"));

            // newest products, priced as the product page
            var top = Anon("api/e-Com/TopProducts").ToList();
            Assert.Equal(12, top.Count(s => ((string)s["TagNo"]).StartsWith(u)));
            Assert.Equal(new[] { 54m, 23m, 51m }, new[] { t3, t2, t1 }.Select(t => (decimal)top.Single(s => (string)s["TagNo"] == t)["ItemPrice"]));

            // sitemap: category and product addresses
            string map = Api.Send(HttpMethod.Get, "sitemap.xml", anonymous: true).Body;
            Assert.Contains($"/shop-online/Gold/{name}/{item}</loc>", map);
            Assert.Contains($"/product/{name}/{t3}</loc>", map);

            // an online order (guest checkout) is listed as pending with its line
            string phone = "05" + u;
            Api.Send(HttpMethod.Post, "api/sale/e-Sales", new
            {
                UserData = new[] { new { FirstName = "Guest", LastName = u, PhoneNo = phone, Email = "guest@localhost", Address = "A", Address2 = "B", City = "C" } },
                Stock = new[] { new { TagNo = t3, Qty = 1, NetWeight = 3, ItemPrice = 54, TotalMaking = 5, ItemType = "Artificial", Karat = "18" } },
                NetPrice = 54, DeliveryData = new { }
            }, anonymous: true);
            JToken sale = Api.Get("api/sale/EcomPendingSales").Single(s => (string)s["AccountMasters"]?["MobileNo"] == phone);
            Assert.Equal(54m, (decimal)sale["TotalPrice"]);
            Assert.Equal(t3, (string)sale["SalesDetails"].Single()["TagNo"]);
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, "api/sale/EcomPendingSales", anonymous: true).Status);
        }

        [Fact]
        public void J45_SecondShopFront()
        {
            string u = Api.Unique("B"), name = "Bel" + u, t1 = u + "A", t2 = u + "B", t3 = u + "C";
            GoldRate(16.5, 19.75, 20.5, 22.4);
            int item = ItemWithStock(name, Tag(t1, name, 2m, "22K", images: 4), Tag(t2, name, 1.2m, "21", images: 1), Tag(t3, name, 3m, "18"));

            // product by tag: priced from the rate column of its purity (Karat 22K reads K22); at most 3 pictures
            JToken p1 = Anon("api/dashboard/EcomStockItemBELBENIX?tagNo=" + t1);
            Assert.Equal("22", (string)p1["karat"]);
            Assert.Equal(41m, (decimal)p1["totalmaking"]);
            Assert.Equal(3, p1["images"].Count(i => i.Type == JTokenType.String));
            Assert.Empty(Anon("api/dashboard/EcomStockItemBELBENIX?tagNo=N" + u));

            // menu (two endpoints) and related items of the item id
            foreach (string menu in new[] { "EcomStockItemByTypeBELBENIX", "GetMenuEcomBELBENIX" })
                Assert.Contains(Anon("api/dashboard/" + menu), m => (int)m["itemid"] == item && (string)m["itemname"] == name && (string)m["itemtype"] == "Gold");
            JToken related = Anon("api/dashboard/RelatedEcomItemsBELBENIX?ItemName=" + item);
            Assert.Equal(new[] { 41m, 23.7m, 49.5m }, new[] { t1, t2, t3 }.Select(t => (decimal)related.Single(r => (string)r["tagno"] == t)["totalmaking"]));

            // paged listing: only tags with pictures, by tag
            Assert.Equal(new[] { t1, t2 }, Anon($"api/dashboard/EcomStockBELBENIX?ItemName={name}&pageSize=5&pageNumber=1&ItemType=Gold").Select(s => (string)s["TagNo"]));
            Assert.Equal(t2, (string)Anon($"api/dashboard/EcomStockBELBENIX?ItemName={name}&pageSize=1&pageNumber=2&ItemType=Gold").Single()["TagNo"]);

            var newest = Anon("api/dashboard/itemsecomsBELBENIX").ToDictionary(s => (string)s["TagNo"], s => s["Images"].Count());
            Assert.Equal(4, newest[t1]); Assert.Equal(1, newest[t2]); Assert.Equal(0, newest[t3]);

            // sold out through the shop's GET with a body: no longer offered
            Api.Json(Api.Send(HttpMethod.Get, "api/sale/e-Sales", new[] { new { TagNo = t1 } }));
            Assert.Empty(Anon("api/dashboard/EcomStockItemBELBENIX?tagNo=" + t1));
            Assert.DoesNotContain(Anon("api/dashboard/itemsecomsBELBENIX"), s => (string)s["TagNo"] == t1);
        }

        [Fact]
        public void J46_LiveGoldPrice()
        {
            string page = StubPage(), original = File.ReadAllText(page);
            string[] paths = { "api/goldRate/getOnlineOmanGoldRate", "api/goldRate/getOnlineOmanGoldRateBELBENIX", "api/TalvarelEcom" };
            Assert.Equal(2345.6, (double)Anon(paths[0]));
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, paths[1], anonymous: true).Status);
            try
            {
                File.WriteAllText(page, original.Replace("2,345.60", "2,401.75"));
                foreach (string p in paths) Assert.Equal(2401.75, (double)Api.Get(p));
                File.WriteAllText(page, original.Replace("2,345.60", "Closed  "));   // no price on the page: 0
                Assert.Equal(0.0, (double)Anon(paths[0]));
            }
            finally { File.WriteAllText(page, original); }
        }

        /// <summary>The price page served on this machine (Web.config GoldPriceUrl): start.sh's copy of stubs/GoldPrice in .run/gold.</summary>
        static string StubPage() =>
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", ".run", "gold", "index.html"));

        static void Voucher(string type, string status, decimal amount, DateTime date, object jv = null) =>
            Assert.Equal("Success", (string)Api.Post("api/voucher/saveVoucher", new
            {
                ChildAccounts = new { ChildCode = "3-004-00001", ChildName = "Salaries" }, JvChildAccounts = jv ?? new { ChildCode = "" },
                CurrencyDetails = new[] { new { PaymentType = type, ConvertType = type, Amount = amount, Net = amount, CurrencyRate = 1, Status = status, Vno = "CRV", FormType = "Voucher", Date = date.ToString("yyyy-MM-dd"), Remarks = "", Description = "" } },
                GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0]
            })[0]);

        [Fact]
        public void J49_DashboardBalances()
        {
            // cash in a new in-hand account: 100 received yesterday, 30 paid today
            string type = Api.Unique("C").ToUpper();
            DateTime today = DateTime.Today;
            Voucher(type, "Received", 100, today.AddDays(-1));
            Voucher(type, "Paid", 30, today);
            JToken Row(DateTime d) => Api.Get("api/voucher/getOpeningBalances?date=" + d.ToString("yyyy-MM-dd"))["data"].Single(r => (string)r["AccountName"] == type + " In Hand");
            Assert.Equal(new[] { 0m, 100m, 0m, 100m }, new[] { "OpeningBalance", "Debit", "Credit", "ClosingBalance" }.Select(c => (decimal)Row(today.AddDays(-1))[c]));
            Assert.Equal(new[] { 100m, 0m, 30m, 70m }, new[] { "OpeningBalance", "Debit", "Credit", "ClosingBalance" }.Select(c => (decimal)Row(today)[c]));
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/voucher/getOpeningBalances?date=notadate").Status);

            // a currency's ledger: journal vouchers in and out; a deleted voucher no longer counts
            string code = "Cy" + Api.Unique("").Substring(4);
            Assert.Equal("SuccessfullSave", (string)Api.Post("api/currencyType/saveCurrencyType", new { Code = code, Type = "Currency", update = 0 }));
            Assert.Equal("duplicate", (string)Api.Post("api/currencyType/saveCurrencyType", new { Code = code, Type = "Currency", update = 0 }));
            string ledger = (string)Api.Get("api/currencyType/getCurrencyType").Single(c => (string)c["Code"] == code)["childCode"];
            var jv = new { ChildCode = ledger, ChildName = code.ToUpper() + " In Hand" };
            Voucher(code, "Received", 100, today, jv);
            Voucher(code, "Paid", 30, today, jv);
            string key = code.ToUpper() + "InHand";
            Assert.Equal(70m, (decimal)Api.Get("api/voucher/branchBalance")["data"][key]);
            Api.Get("api/voucher/VoucherDelete?voucherId=" + (int)Api.Get("api/voucher/voucherMax")["val"]);
            Assert.Equal(100m, (decimal)Api.Get("api/voucher/branchBalance")["data"][key]);
        }

        [Fact]
        public void J50_TradingDashboards()
        {
            // a trader buys 2 bars (open buy), then sells them against that purchase (closed trade)
            string u = Api.Unique("T");
            DateTime today = DateTime.UtcNow.AddHours(5).Date;   // the application's day
            JToken trader = Api.Post("api/account/add", new { Name = u, AccountTypeId = 1, IsActive = true, update = 1, MobileNo = "", AccountTypes = new { AccountTypeId = 1, Name = "Customer", HeadCode = 1 } })["data"];
            var account = new { ChildCode = (string)trader["ChildCode"], ChildName = u, AccountMasters = new { AccountMasterId = (int)trader["AccountMasterId"] } };
            var none = new { CurrencyDetails = new object[0], GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0] };
            JToken sum0 = Api.Get("api/Trading/OverAllBalance")["data"], dash0 = Api.Get("api/Trading/dashboard")["data"];

            Api.Post("api/purchase/savePurchase", new
            {
                Update = 0, PurchaseDate = today, BillNo = "", Description = "", TotalQty = 2, TotalWeight = 116.64, TotalPrice = 0, ChildAccounts = account, StoneDetails = new object[0], paymentVm = none,
                PurcahseDetails = new[] { new { PStatus = "Purchase", PurchaseLineCode = "B1", Image = "", ItemType = "Gold", ItemId = 1, ItemName = "Bar", NetWeight = 116.64, GrossWeight = 116.64, TotalWeight = 116.64, ExtraInt = 5, Karat = "24K", Quantity = 2, BranchId = 1 } }
            });
            int purchase = (int)Api.Get("api/purchase/purchaseMax");
            JToken sum1 = Api.Get("api/Trading/OverAllBalance")["data"], dash1 = Api.Get("api/Trading/dashboard")["data"];
            Assert.Equal(1m, Delta(sum0, sum1, "RunningBuyingTrades"));
            Assert.Equal(2m, Delta(sum0, sum1, "RunningBuyingQty"));
            Assert.Equal(1m, Delta(dash0["Summary"], dash1["Summary"], "TodayRunningBuyingTrades"));
            Assert.Equal(2m, Delta(dash0, dash1, "TodayRunningTrades"));

            string tag = u + "S";
            ItemWithStock("Tr" + u, Tag(tag, "Tr" + u, 116.64m, "24"));
            Api.Post("api/sale/saveSale", new
            {
                Update = 0, SalesDate = today, BillNo = "", OrderNo = purchase, TotalQty = 2, TotalWeight = 116.64, TotalPrice = 0, ChildAccounts = account, SalesMenAccount = (object)null, paymentVm = none,
                SalesDetails = new[] { new { TagNo = tag, ItemName = "Bar", ItemType = "Gold", NetWeight = 116.64, GrossWeight = 116.64, TWeight = 116.64, AlloyGrams = 10, Karat = "24K", Qty = 2, SType = "Sale", IsSplit = "False", SaleType = "Tag", SalesStoneDetails = new object[0] } }
            });
            JToken sum2 = Api.Get("api/Trading/OverAllBalance")["data"], dash2 = Api.Get("api/Trading/dashboard")["data"];
            Assert.Equal(0m, Delta(sum0, sum2, "RunningBuyingTrades"));
            Assert.Equal(0m, Delta(sum0, sum2, "RunningSellingTrades"));
            // profit 116.64 × 10 × 1.56 / 116.64 − 116.64 × 5 × 1.56 / 116.64 = 7.8 OMR = 5 USD
            Assert.Equal(new[] { 1m, 1m, 7.8m, 7.8m, 5m, 2m, 2m }, new[] { "TotalClosedTrades", "TodayClosedTrades", "OverallProfitOMR", "TodayProfitOMR", "TodayProfitUSD", "TotalClosedBuyingQty", "TodayClosedSellingQty" }
                .Select(k => Delta(dash1["Summary"], dash2["Summary"], k)));
            Assert.Equal(2m, Delta(dash1, dash2, "TodayTrades"));
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, "api/Trading/dashboard", anonymous: true).Status);
        }

        static decimal Delta(JToken before, JToken after, string key) => (decimal)after[key] - (decimal)before[key];
    }
}
