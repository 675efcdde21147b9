using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    public class OrdersWorkersVouchersTests
    {
        /// <summary>A new party (1 customer, 3 worker, 4 employee) through api/account/add; returns its ChildAccount shape.</summary>
        static JObject Party(int typeId)
        {
            var type = new { AccountTypeId = typeId, HeadCode = typeId == 1 ? 1 : typeId == 4 ? 3 : 2, Name = typeId == 1 ? "Customer" : typeId == 4 ? "Employee" : "Worker" };
            JToken a = Api.Post("api/account/add", new { Name = Api.Unique("OWV" + typeId + "-"), MobileNo = "", update = 1, AccountTypes = type })["data"];
            return new JObject { ["ChildCode"] = a["ChildCode"], ["ChildName"] = a["Name"], ["UserId"] = a["UserId"] };
        }

        /// <summary>A new item (J16) and tags of it (J21); returns the tag numbers.</summary>
        static string[] Tags(int count, object orderNo = null, string orderLine = null)
        {
            string abb = "W" + Api.Unique("").Substring(3), name = "It" + abb;  // tag numbers hold 15 characters
            Api.Post("api/items/saveItem", new { ItemName = name, Abbreviation = abb, update = 0 });
            var tags = Enumerable.Range(1, count).Select(i => abb + "-" + i).ToArray();
            Api.Post("api/stocks/add", new
            {
                update = 0, ChildCodeList = new string[0],
                StockList = tags.Select(t => new { TagNo = t, Item = new { ItemName = name }, NetWeight = 5, Karat = "22K", ItemType = "Gold", Status = "Available", ItemFor = orderNo == null ? "Sale" : "Order", OrderNo = orderNo, OItemId = orderLine, StockDate = "2026-01-10", StoneDetails = new object[0], Images = new object[0] })
            });
            return tags;
        }

        /// <summary>The account's balance of one voucher type (CASH, GOLD, ...) from api/voucher/getAccountBalances; 0 when none.</summary>
        static decimal Balance(JToken code, string type, string trId = "", string formType = "Sale")
        {
            JToken rows = Api.Get($"api/voucher/getAccountBalances?code={code}&childName=null&TrId={trId}&FormType={formType}")[0];
            return rows.Type == JTokenType.Null ? 0 : rows.Where(r => (string)r["Type"] == type).Sum(r => (decimal)r["Balance"]);
        }

        /// <summary>
        /// No job of the program creates an order (orders come from another front end), so the
        /// test writes one pending order with two lines straight into the stand-in.
        /// </summary>
        internal static int NewOrder(JToken customer, decimal billInCash, decimal cashReceive)
        {
            using (var cn = new SqlConnection(DAL.DALHelper.ConnectionString))
            using (var cmd = new SqlCommand(@"DECLARE @no int
SELECT @no = ISNULL(MAX(OrderNo), 0) + 1 FROM Orders
INSERT INTO Orders (OrderNo, OrderDate, DeliveryDate, BillNo, NetPrice, DiscountPerc, Discount, GoldDiscount, BillinCash, BillinGold, GoldPayment, CashPayment, CashReceive, Vat, GoldReceive, GoldBalance, Status, AccountNo, TotalQty, TotalMaking, PreviousCash, TotalPureWeight, TotalSilverWeight, TotalWeight, GoldPrice, TotalPrice, StonePrice, PreviousGold, AccountMasterId, CashBalance, BranchId, UserId)
SELECT @no, GETDATE(), GETDATE(), 'OB' + CAST(@no AS varchar(10)), @bill, 0, 0, 0, @bill, 0, 0, 0, @recv, 0, 0, 0, 'Pending', @acc, 2, 0, 0, 0, 0, 0, 0, @bill, 0, 0, 0, @bill - @recv, BranchId, Id FROM [User] WHERE UserName = 'admin'
INSERT INTO OrderDetails (OrdersNo, LineItemId, ItemId, ItemName, NetWeight, WastePerGm, WastePercent, TotalWeight, GrossWeight, Purity, PureWeight, Qty, DesignId, Karat, LakerPerGm, TotalLaker, MakingRate, TotalMaking, RatePerGm, ItemPrice, TotalPrice, ItemType, Status, OtherCharges, Discount, BranchId, UserId, ItemRate)
SELECT OrdersNo, 'OL' + CAST(@no AS varchar(10)) + '-' + L.n, 0, 'Ring', 5, 0, 0, 0, 0, 0, 0, 1, 0, '22K', 0, 0, 0, 0, 0, 0, 0, 'Gold', 'Pending', 0, 0, BranchId, UserId, 0
FROM Orders CROSS JOIN (SELECT '1' AS n UNION ALL SELECT '2') L WHERE OrderNo = @no
SELECT @no", cn))
            {
                cmd.Parameters.AddWithValue("@acc", (string)customer);
                cmd.Parameters.AddWithValue("@bill", billInCash);
                cmd.Parameters.AddWithValue("@recv", cashReceive);
                cn.Open();
                return (int)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void J37_Orders()
        {
            JObject customer = Party(1);
            int no = NewOrder(customer["ChildCode"], 5000, 1000);
            Assert.True((int)Api.Get("api/order/OrderMax")["maxOrderNo"] >= no);
            Assert.True((int)Api.Get("api/order/pendingCount")["maxOrderNo"] >= 1);
            JToken order = Api.Get("api/order/getOrder/" + no);
            Assert.Equal((string)customer["ChildCode"], (string)order["order"]["paymentVm"]["ChildAccount"]["ChildCode"]);
            Assert.Equal(2, order["details"].Count());
            Assert.Contains(no, Api.Get("api/stocks/orderList").Select(o => (int)o["OrderNo"]));
            Assert.Equal(new[] { $"OL{no}-1", $"OL{no}-2" }, Api.Get("api/stocks/getOrder/" + no).Select(l => (string)l["LineItemId"]).OrderBy(s => s));
            Assert.Equal("Pending", (string)Api.Get($"api/stocks/getOrderDetails?tag=OL{no}-1")["Status"]);

            // a tag made for line 1 readies that line; the order is then offered for sale with its tag
            string tag = Tags(1, no, $"OL{no}-1")[0];
            Assert.Equal(new[] { $"OL{no}-2" }, Api.Get("api/stocks/getOrder/" + no).Select(l => (string)l["LineItemId"]));
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, $"api/stocks/getOrderDetails?tag=OL{no}-1").Status);
            Assert.Contains(no, Api.Get("api/stocks/getOrderList?accCode=null")["orders"].Select(o => (int)o["OrderNo"]));
            Assert.Equal(new[] { no }, Api.Get("api/stocks/getOrderList?accCode=" + customer["ChildCode"])["orders"].Select(o => (int)o["OrderNo"]));
            Assert.Contains(no, Api.Get("api/stocks/getOrderList?accCode=worker")["orders"].Select(o => (int)o["OrderNo"]));
            Assert.Equal(new[] { tag }, Api.Get($"api/stocks/getTOrderTagList?orderNo={no}&type=x&status=Available&itemFor=Order")["data"].Select(t => (string)t));

            // an advance received by voucher settles the order and shows as its advance
            SaveVoucher(customer, 0, new { PaymentType = "Cash", ConvertType = "Cash", CurrencyRate = 1, Amount = 700, Net = 700, Date = "2026-01-10", Remarks = "adv", Description = "", Status = "Received", Vno = "CARV", FormType = "Order", TransactionId = no }, orderNo: no);
            Assert.Equal(700m, (decimal)Api.Get("api/voucher/GetOrderBalancesFromVoucher?bilbookNo=" + no));
            Assert.Equal(3300m, (decimal)Api.Get("api/order/getOrder/" + no)["order"]["CashBalance"]);
            Assert.Equal(-700m, Balance(customer["ChildCode"], "CASH"));
            Assert.Equal(no, (int)Api.Get($"api/voucher/getAccountBalances?code={customer["ChildCode"]}&childName=null&FormType=Sale")[3].Single()["OrderNo"]);

            // cancel: the order and its lines are Deleted, its vouchers no longer count; twice is refused
            Assert.Contains("canceled", Api.Delete("api/order/deleteOrder/" + no)["Message"].ToString());
            Assert.Equal(0m, Balance(customer["ChildCode"], "CASH"));
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Delete, "api/order/deleteOrder/" + no).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/order/getOrder/" + no).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/stocks/getOrder/" + no).Status);
            Assert.Empty(Api.Get("api/stocks/getOrderList?accCode=" + customer["ChildCode"])["orders"]);
        }

        static JToken SaveVoucher(JObject account, int update, object detail, int? orderNo = null, object gold = null, int transactionId = 0) =>
            Api.Post("api/voucher/saveVoucher", VoucherBody(account, update, detail, orderNo, gold, transactionId));

        /// <summary>A voucher as the voucher page posts it; jv is the account a journal voucher moves it to.</summary>
        static object VoucherBody(JObject account, int update, object detail, int? orderNo = null, object gold = null, int transactionId = 0, JObject jv = null) => new
        {
            Update = update, TransactionId = transactionId, OrderNO = orderNo, ChildAccounts = account, JvChildAccounts = jv ?? JObject.FromObject(new { ChildCode = "" }),
            CurrencyDetails = detail == null ? new object[0] : new[] { detail }, GoldDetails = gold == null ? new object[0] : new[] { gold },
            ChequeDetails = new object[0], OnlineDetails = new object[0]
        };

        [Fact]
        public void J38_Repairing()
        {
            JObject customer = Party(1), worker = Party(3), salesman = Party(4);
            int no = (int)Api.Get("api/repairing/repairMax")["data"] + 1;
            string l1 = Api.Unique("R"), l2 = l1 + "b";
            Api.Post("api/repairing", new
            {
                RepairingNo = no, BillBookNo = "B" + no, ReceiveDate = "2026-01-10", DeliveryDate = "2026-01-20", ChildAccount = customer, SaleMenChildAccount = salesman,
                RepairingDetails = new[] { l1, l2 }.Select(l => new { LineItemId = l, ItemName = "Ring", ReceivedWeight = 5.5, Qty = 1, WorkerChildAccount = worker })
            });
            Assert.Contains(no, Api.Get("api/repairing/repairNoList").Value<JArray>("data").Select(n => (int)n));
            JToken job = Api.Get($"api/repairing/repairDetailList?repairNo={no}&status=repairing")["data"];
            Assert.Equal((string)customer["ChildName"], (string)job["ChildAccount"]["ChildName"]);
            Assert.Equal(new[] { (string)worker["ChildCode"], (string)worker["ChildCode"] }, job["RepairingDetails"].Select(d => (string)d["WorkerChildAccount"]["ChildCode"]));

            // not deliverable while a line is at the worker; collected one by one, then the job is repaired
            object Deliver(decimal paid) => new { repairNo = no, status = "deliver", discount = 30, cashReceive = 430, CustDeliverSalesMens = salesman, RepairingDetails = new[] { new { LineItemId = l1 }, new { LineItemId = l2 } }, paymentVm = new { CurrencyDetails = new[] { new { Amount = paid } }, OnlineDetails = new object[0] } };
            Assert.Contains("items are repairing", Api.Send(HttpMethod.Put, "api/repairing/updateStatus", Deliver(300)).Body);
            object Collect(string line, decimal price) => new { repairNo = no, RepairingDetails = new[] { new { LineItemId = line, Qty = 1, RepairWeight = 5.6, Karat = "22K", ItemPrice = price, RepairCharges = 50, TotalPrice = price + 50, WorkerReceiveDate = "2026-01-15", SalesMenChildAccount = salesman } } };
            Api.Put("api/repairing/updateStatus", Collect(l1, 100));
            Assert.DoesNotContain(no, Api.Get("api/repairing/repairNoList?status=repaired").Value<JArray>("data").Select(n => (int)n));
            Api.Put("api/repairing/updateStatus", Collect(l2, 230));
            job = Api.Get($"api/repairing/repairDetailList?repairNo={no}&status=repaired")["data"];
            Assert.Equal("repaired", (string)job["Status"]);
            Assert.Equal(430m, (decimal)job["TotalPrice"]);
            Assert.Equal(2, job["RepairingDetails"].Count(d => (string)d["SalesMenChildAccount"]["ChildCode"] == (string)salesman["ChildCode"]));

            // delivery bills 430 to the customer, who pays 300 in cash: 130 stays owed
            JToken delivered = Api.Put("api/repairing/updateStatus", Deliver(300))["data"];
            Assert.Equal("delivered", (string)delivered["Status"]);
            Assert.Equal(130m, (decimal)delivered["RemainingCashBalance"]);
            Assert.Equal(130m, Balance(customer["ChildCode"], "CASH"));
            Assert.Equal(2, Api.Get($"api/repairing/repairDetailList?repairNo={no}&status=delivered")["data"]["RepairingDetails"].Count());
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/repairing/repairDetailList?repairNo=-1").Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Put, "api/repairing/updateStatus", new { repairNo = -1, status = "deliver" }).Status);
        }

        static object Dealing(JObject worker, string jvCode, decimal givenPure, decimal receivedCash, decimal givenCash = 0, string tag = null, int itemId = 0) => new
        {
            DealingId = 0, Date = "2026-01-10", BillBookNo = "", GoldRate = "20000", GivenTotalWeight = givenPure, GivenTotalPure = givenPure, ReceiveTotalCash = receivedCash, GivenTotalCash = givenCash,
            paymentVm = new { ChildAccount = worker, JvChlidAccount = new { ChildCode = jvCode, ChildName = "jv" } },
            WorkerDealingDetails = new object[]
            {
                new { LineItemId = "G", ItemType = "Gold", TagNo = tag, Items = new { ItemId = itemId, ItemName = "Gold" }, GiveReceiveType = "Gold Given", PMKarat = "24K", WeightCash = givenPure, WorkerStoneDetails = new object[0] },
                new { LineItemId = "C", ItemType = "Cash", GiveReceiveType = receivedCash > 0 ? "Cash Receive" : "Cash Given", WeightCash = receivedCash + givenCash, WorkerStoneDetails = new object[0] },
            },
            WorkerDealingDeleteDetails = new object[0]
        };

        /// <summary>Records a dealing (POST api/Workerdealing/addWorkerDealing) and returns its DealingId, read back as the latest one of the worker.</summary>
        static int AddDealing(object dealing)
        {
            Assert.Equal("Successfully Saved", (string)Api.Post("api/Workerdealing/addWorkerDealing", dealing)["message"]);
            return (int)Api.Get("api/Workerdealing/WorkerMax");
        }

        [Fact]
        public void J39_WorkerDealing()
        {
            JObject worker = Party(3);
            string code = (string)worker["ChildCode"];
            int id = AddDealing(Dealing(worker, "", 10, 500));
            Assert.Equal(10m, (decimal)Api.Get($"api/stocks/getItemKaratAvlWeightWorker?itemId=0&Karat=24K&ItemType=Gold&code={code}")["Weight"]);
            Assert.Equal(-500m, Balance(code, "CASH"));
            Assert.Equal(10m, Balance(code, "GOLD"));

            // edit: the cash line becomes 600 and replaces the old vouchers; the removed line is logged
            JObject d = (JObject)Api.Get("api/Workerdealing/getWorker?Id=" + id);
            Assert.Equal(2, d["WorkerDealingDetails"].Count());
            JToken cash = d["WorkerDealingDetails"].Single(x => (string)x["LineItemId"] == "C");
            d["WorkerDealingDeleteDetails"] = new JArray(cash);
            d["WorkerDealingDetails"] = new JArray(d["WorkerDealingDetails"].Where(x => x != cash).Concat(new[] { JObject.FromObject(new { LineItemId = "C2", ItemType = "Cash", GiveReceiveType = "Cash Receive", WeightCash = 600, WorkerStoneDetails = new object[0] }) }));
            d["ReceiveTotalCash"] = 600; d["GoldRate"] = "20000";
            d["paymentVm"] = JObject.FromObject(new { ChildAccount = worker, JvChlidAccount = new { ChildCode = "" } });
            Assert.Equal("Successfully Saved", (string)Api.Post("api/Workerdealing/addWorkerDealing", d)["message"]);
            Assert.Equal(-600m, Balance(code, "CASH"));
            Assert.Equal(10m, Balance(code, "GOLD"));
            Assert.Equal(new[] { "C2", "G" }, Api.Get("api/Workerdealing/getWorker?Id=" + id)["WorkerDealingDetails"].Select(x => (string)x["LineItemId"]).OrderBy(s => s));
            // the edit screen's balance leaves the dealing itself out
            Assert.Equal(0m, Balance(code, "CASH", (string)d["WorkerDealingId"], "Worker"));

            // vouchers only (stock-based dealing): 100 cash given, 2 gold received, 50 making given
            Assert.Equal("Successfully Saved", (string)Api.Post("api/Workerdealing/addWorkerDealingStock", new { WorkerDealingId = id, DealingId = id, Date = "2026-01-10", GoldRate = "20000", GivenTotalCash = 100, ReceiveTotalPure = 2, GivenTotalMaking = 50, paymentVm = new { ChildAccount = worker, JvChlidAccount = new { ChildCode = "" } }, WorkerDealingDetails = new object[0] })["message"]);
            Assert.Equal(-450m, Balance(code, "CASH"));
            Assert.Equal(8m, Balance(code, "GOLD"));

            // delete: the dealing is gone with all its vouchers; an unknown id changes nothing
            Api.Get("api/Workerdealing/deleteWorker?Id=" + id);
            Assert.Equal(JTokenType.Null, Api.Get("api/Workerdealing/getWorker?Id=" + id).Type);
            Assert.Equal(0m, Balance(code, "CASH"));
            Assert.Equal(0m, Balance(code, "GOLD"));
            Assert.Equal(0m, (decimal)Api.Get($"api/stocks/getItemKaratAvlWeightWorker?itemId=0&Karat=24K&ItemType=Gold&code={code}")["Weight"]);
            Assert.Equal(JTokenType.Null, Api.Get("api/Workerdealing/deleteWorker?Id=-1").Type);

            // fixed values
            Assert.Equal("Save Successfully", (string)Api.Post("api/Workers/FixWorkerValues", new { ChildCode = code, CodeNum = 1, WastePercent = 2.5, MakingPerGram = 100 })["message"]);
            Api.Post("api/Workers/FixWorkerValues", new { ChildCode = code, CodeNum = 2, Kaat = 1 });
            Assert.Equal(new[] { 2.5m, 0m }, Api.Get("api/Get-Workers/FixWorkerValues?code=" + code).OrderBy(v => (int)v["CodeNum"]).Select(v => (decimal)v["WastePercent"]));
            Assert.Empty(Api.Get("api/Get-Workers/FixWorkerValues?code=none"));

            // a damaged tag is offered to workers until one is given it; 4 of its 5 grams leave a split
            string[] tags = Tags(2);
            foreach (string t in tags) Api.Post("api/stocks/add", new { update = 2, oldTag = t, StockList = new object[0], ChildCodeList = new string[0] });
            Assert.Equal(2, Api.Get("api/Workerdealing/getDamageTags").Count(x => tags.Contains((string)x["TagNo"])));
            AddDealing(Dealing(worker, "", 4, 0, tag: tags[0], itemId: (int)Api.Get("api/Workerdealing/getStock?tagNo=" + tags[0])["ItemId"]));
            Assert.Equal(new[] { tags[1] }, Api.Get("api/Workerdealing/getDamageTags").Select(x => (string)x["TagNo"]).Where(tags.Contains));
            Assert.Equal("Damaged", (string)Api.Get("api/Workerdealing/getStock?tagNo=" + tags[0])["Status"]);
            Assert.Equal(JTokenType.Null, Api.Get("api/Workerdealing/getStock?tagNo=none").Type);

            // gold bought from the worker for cash: the cash leaves CASH In Hand
            decimal inHand = Balance("1-001-00001", "CASH");
            var bought = JObject.FromObject(Dealing(worker, "", 0, 0));
            bought["GivenTotalConvertedPure"] = 0.5;
            bought["WorkerDealingDetails"] = JArray.FromObject(new[] { new { LineItemId = "V", ItemType = "Gold", GiveReceiveType = "Gold Given", Conversion = "CashToGold", GoldCashConvert = 10000, WeightCash = 0.5, WorkerStoneDetails = new object[0] } });
            AddDealing(bought);
            Assert.Equal(inHand - 10000m, Balance("1-001-00001", "CASH"));
        }

        [Fact]
        public void WorkerDealing_AfterJvDealing_CashVouchersFollowTheDealingNumber()
        {
            // a JV dealing stores two rows under one dealing number, so later dealings' keys differ
            // from their numbers: their cash vouchers must still be deleted with the dealing
            JObject worker = Party(3), other = Party(3);
            AddDealing(Dealing(worker, (string)other["ChildCode"], 3, 0));
            Assert.Equal(3m, Balance(other["ChildCode"], "GOLD"));
            int id = AddDealing(Dealing(worker, "", 0, 0, givenCash: 250));
            Assert.Equal(250m, Balance(worker["ChildCode"], "CASH"));
            Api.Get("api/Workerdealing/deleteWorker?Id=" + id);
            Assert.Equal(0m, Balance(worker["ChildCode"], "CASH"));
        }

        [Fact]
        public void J40_Vouchers()
        {
            JObject customer = Party(1);
            string code = (string)customer["ChildCode"];
            int next = (int)Api.Get("api/voucher/voucherMax")["val"] + 1;
            object Cash(decimal amount, int tr) => new { PaymentType = "Cash", ConvertType = "Cash", CurrencyRate = 1, Amount = amount, Net = amount, Date = "2026-01-10", Remarks = "r", Description = "", Status = "Received", Vno = "CARV", FormType = "Voucher", TransactionId = tr };
            Assert.Equal("Success", (string)SaveVoucher(customer, 0, Cash(1000, next))[0]);
            int bill = (int)Api.Get("api/voucher/voucherMax")["val"];
            Assert.Equal(-1000m, Balance(code, "CASH"));
            Assert.Equal(code, (string)Api.Get("api/voucher/GetVoucherData?voucherId=" + bill)["AccountCode"]);
            Assert.Equal("CARV" + bill, (string)Api.Get("api/voucher/GetVoucherData?voucherId=" + bill)["VoucheNo"]);
            JToken edit = Api.Get("api/voucher/GetEditVoucherData?voucherId=" + bill);
            Assert.Equal(code, (string)edit["v"]["paymentVm"]["ChildAccount"]["ChildCode"]);
            Assert.Equal(1000m, (decimal)edit["v"]["paymentVm"]["CurrencyDetails"].Single()["Amount"]);
            Assert.True((int)Api.Post("api/Voucher?FormType=Voucher&branchId=1", null) > bill);

            // edit replaces the amount and its vouchers
            Assert.Equal("Success", (string)SaveVoucher(customer, 1, Cash(1500, bill), transactionId: bill)[0]);
            Assert.Equal(-1500m, Balance(code, "CASH"));
            Assert.Equal(1500m, (decimal)Api.Get("api/voucher/GetEditVoucherData?voucherId=" + bill)["v"]["paymentVm"]["CurrencyDetails"].Single()["Amount"]);

            // an edit that fails part way (a receipt against a sale that is not there) leaves the voucher as it was
            var failing = new { PaymentType = "Cash", ConvertType = "Cash", CurrencyRate = 1, Amount = 900, Net = 900, Date = "2026-01-10", Remarks = "r", Description = "", Status = "Received", Vno = "CARV", FormType = "Sale", TransactionId = -1 };
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/voucher/saveVoucher", VoucherBody(customer, 1, failing, transactionId: bill)).Status);
            Assert.Equal(-1500m, Balance(code, "CASH"));

            // a received scrap bar (item 15) is listed until its voucher is deleted
            int goldBill = bill + 1;
            SaveVoucher(customer, 0, null, gold: new { PaymentType = "Gold", ConvertType = "Gold", ItemId = 15, Karat = "24K", Kaat_Point = 0, Weight = 20, Pureweight = 20, Net = 20, Date = "2026-01-10", Description = "", Status = "Received", Vno = "GORV", FormType = "Voucher", TransactionId = goldBill });
            goldBill = (int)Api.Get("api/voucher/voucherMax")["val"];
            Assert.Equal(-20m, Balance(code, "GOLD"));
            Assert.Contains(Api.Get("api/voucher/GetScrapGoldbar"), g => (string)g["ChildCode"] == code && (decimal)g["Pureweight"] == 20);
            Assert.Equal("Delete Successfully", (string)Api.Get("api/voucher/VoucherDelete?voucherId=" + goldBill)["message"]);
            Assert.DoesNotContain(Api.Get("api/voucher/GetScrapGoldbar"), g => (string)g["ChildCode"] == code);
            Assert.Equal(0m, Balance(code, "GOLD"));
            Assert.Equal(-1500m, Balance(code, "CASH"));

            // gold received against an order and journalled to another account settles the order once
            int order = NewOrder(code, 5000, 1000);
            object gold = new { PaymentType = "Gold", ConvertType = "Gold", ItemId = 0, Karat = "24K", Kaat_Point = 0, Weight = 1, Pureweight = 1, Net = 700, Date = "2026-01-10", Description = "", Status = "Received", Vno = "GORV", FormType = "Order", TransactionId = order };
            Assert.Equal("Success", (string)Api.Post("api/voucher/saveVoucher", VoucherBody(customer, 0, null, order, gold, jv: Party(1)))[0]);
            Assert.Equal(3300m, (decimal)Api.Get("api/order/getOrder/" + order)["order"]["CashBalance"]);

            // unknown bill numbers
            Assert.Equal(JTokenType.Null, Api.Get("api/voucher/GetVoucherData?voucherId=-1").Type);
            Assert.Equal("internal server error", (string)Api.Get("api/voucher/GetEditVoucherData?voucherId=-1")["Message"]);
        }

        [Fact]
        public void J41_Salaries()
        {
            JObject employee = Party(4);
            string code = (string)employee["ChildCode"];
            object Salary(decimal fix, decimal given) => new { ChildAccount = employee, PaymentType = "Cash", FixedSalary = fix, ExtraHours = 2, HoursSalary = 500, ExtraDays = 1, DaysSalary = 1000, SalaryAmount = fix + 1500, SalaryGiven = given, SalaryDate = "2026-01-31", SalaryMonth = "January", Remarks = "", BranchId = 0, UserId = (string)employee["UserId"] };
            Assert.Equal(0, (int)Api.Put("api/voucher/generateSalary", Salary(30000, 0))["status"]);
            Assert.Equal(30000m, (decimal)Api.Get("api/dashboard/GetFixedSalary?childAccount=" + code)["fixedSalary"]);
            Api.Put("api/voucher/generateSalary", Salary(32000, 0));
            Assert.Equal(32000m, (decimal)Api.Get("api/Dashboard?childAccount=" + code));
            Assert.Equal(-62000m, Balance(code, "CASH"));

            // paying in cash settles it; an unknown employee has no fixed salary
            Api.Put("api/voucher/saveExtraSalaryHoursDays", Salary(30000, 62000));
            Assert.Equal(0m, Balance(code, "CASH"));
            Assert.Equal(0m, (decimal)Api.Get("api/dashboard/GetFixedSalary?childAccount=none")["fixedSalary"]);
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Put, "api/voucher/saveExtraSalaryHoursDays", new { PaymentType = "Cash", ChildAccount = new { ChildCode = "none" }, FixedSalary = 1, ExtraHours = 0, HoursSalary = 0, ExtraDays = 0, DaysSalary = 0, SalaryAmount = 1, SalaryGiven = 1, SalaryDate = "2026-01-31", SalaryMonth = "January" }).Status);
        }

        [Fact]
        public void J42_Samples()
        {
            JObject customer = Party(1), salesman = Party(4);
            string[] tags = Tags(2);
            object Sample(int update, int no, string type, params string[] lines) => new { Update = update, OrderNo = no, SalesDate = "2026-01-10", Description = "appr", ChildAccounts = customer, SalesMenAccount = salesman, SalesDetails = lines.Select(t => new { TagNo = t, SType = type }) };
            int no = (int)Api.Post("api/sample/saveSample", Sample(0, 0, "Sample", tags))["ordernum"];
            Assert.Equal(no, (int)Api.Get("api/sample/SampleMax"));
            Assert.All(tags, t => Assert.Equal("Sample", (string)Api.Get("api/Workerdealing/getStock?tagNo=" + t)["Status"]));
            Assert.Contains(no, Api.Get("api/sample/getSampleList")["Orders"].Select(o => (int)o["OrderNo"]));
            JToken sample = Api.Get("api/sample/getSample?SampleNo=" + no);
            Assert.Equal((string)customer["ChildCode"], (string)sample[0]["AccountNo"]);
            Assert.Equal(tags, sample[1].Select(l => (string)l["TagNo"]).OrderBy(s => s));
            Assert.Equal(tags, Api.Get($"api/sample/getSampleTagList?sampleNo={no}&status=Sample")["itemTags"].Select(t => (string)t));

            // one tag comes back; a tag not in the sample is refused; the last return completes it
            Api.Post("api/sample/saveSample", Sample(2, no, "Return", tags[0]));
            Assert.Equal("Available", (string)Api.Get("api/Workerdealing/getStock?tagNo=" + tags[0])["Status"]);
            Assert.Equal(new[] { tags[0] }, Api.Get($"api/sample/getSampleTagList?sampleNo={no}&status=Return")["itemTags"].Select(t => (string)t));
            Assert.Contains(no, Api.Get("api/sample/getSampleList")["Orders"].Select(o => (int)o["OrderNo"]));
            Assert.Contains("item not found in sample", Api.Send(HttpMethod.Post, "api/sample/saveSample", Sample(2, no, "Return", "none")).Body);
            Assert.Contains("sample not found", Api.Send(HttpMethod.Post, "api/sample/saveSample", Sample(2, -1, "Return", tags[1])).Body);
            Api.Post("api/sample/saveSample", Sample(2, no, "Return", tags));
            Assert.Equal("Available", (string)Api.Get("api/Workerdealing/getStock?tagNo=" + tags[1])["Status"]);
            Assert.DoesNotContain(no, Api.Get("api/sample/getSampleList")["Orders"].Select(o => (int)o["OrderNo"]));
            Assert.Equal(0, (int)Api.Get("api/sample/getSample?SampleNo=" + no)[0]["SalesNo"]);
        }
    }
}
