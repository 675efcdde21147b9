using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    /// <summary>Purchase and sale (J31–J36): bills, the vouchers they post and the figures read from them.</summary>
    public class PurchaseSaleTests
    {
        // ------------------------------------------------------------------ purchase

        [Fact]
        public void J31_Purchase()
        {
            var sup = Party("PSup", 2, "Supplier", 2);
            int max = (int)Api.Get("api/purchase/purchaseMax");
            Assert.Equal("Purchase Updated Successfully", (string)Api.Post("api/purchase/savePurchase",
                Purchase(sup, DateTime.Today, 300000, 100000, 0, Line("L1", 10, 200000), Line("L2", 5, 100000)))["message"]);
            int no = (int)Api.Get("api/purchase/purchaseMax");
            Assert.Equal(max + 1, no);

            var p = Api.Get($"api/purchase/getPurchase?PurchaseNo={no}&BranchId=0");
            Assert.Equal(sup.Code, (string)p["AccountNo"]);
            Assert.Equal(new[] { 5m, 10m }, p["PurcahseDetails"].Select(l => (decimal)l["NetWeight"]).OrderBy(w => w));
            Assert.Equal(100000m, (decimal)p["paymentVm"]["CurrencyDetails"][0]["Amount"]);
            Assert.Equal(-200000m, Balance(sup.Code));                  // PAV 300000 to the supplier, CAPV 100000 paid

            // edit: drop L2, reweigh L1, add L3, pay 150000
            var lines = (JArray)p["PurcahseDetails"];
            var l1 = lines.First(l => (string)l["PurchaseLineCode"] == "L1");
            var edit = Purchase(sup, DateTime.Today, 280000, 150000, 0, Line("L1", 12, 240000, (int)l1["PurcahseDetailId"], (int)l1["UniqueId"]), Line("L3", 2, 40000));
            edit["Update"] = 1; edit["PurchaseId"] = p["PurchaseId"]; edit["PurchaseNo"] = no; edit["PurcahseDetails1"] = lines;
            Api.Post("api/purchase/savePurchase", edit);
            p = Api.Get($"api/purchase/getPurchase?PurchaseNo={no}&BranchId=0");
            Assert.Equal(new[] { "L1", "L3" }, p["PurcahseDetails"].Select(l => (string)l["PurchaseLineCode"]).OrderBy(c => c));
            Assert.Equal(12m, (decimal)p["PurcahseDetails"].First(l => (string)l["PurchaseLineCode"] == "L1")["NetWeight"]);
            Assert.Equal(-130000m, Balance(sup.Code));                  // the old vouchers were replaced, not added to

            // edit of a purchase that does not exist: refused, the bill stays as it was
            edit["PurchaseId"] = int.MaxValue; edit["PurcahseDetails"] = new JArray(Line("X1", 1, 1));
            Assert.NotEqual(HttpStatusCode.OK, Api.Send(HttpMethod.Post, "api/purchase/savePurchase", edit).Status);
            Assert.Equal(2, Api.Get($"api/purchase/getPurchase?PurchaseNo={no}&BranchId=0")["PurcahseDetails"].Count());
            Assert.Equal(-130000m, Balance(sup.Code));
            Assert.Equal(JTokenType.Null, Api.Get("api/purchase/getPurchase?PurchaseNo=-1&BranchId=0").Type);
        }

        [Fact]
        public void J32_PurchaseDeleteAndReturn()
        {
            var sup = Party("PSup", 2, "Supplier", 2);

            // return: cash and gold paid come back, the bill is reversed
            Api.Post("api/purchase/savePurchase", Purchase(sup, DateTime.Today, 300000, 50000, 2, Line("R1", 10, 300000)));
            int no = (int)Api.Get("api/purchase/purchaseMax");
            Assert.Equal(-250000m, Balance(sup.Code));
            Assert.Equal(2m, Balance(sup.Code, "GOLD"));
            Assert.Equal("purchase returned successfully", (string)Api.Get("api/purchase/returnPurchase?PurchaseNo=" + no)["message"]);
            Assert.Equal(0m, Balance(sup.Code));
            Assert.Equal(0m, Balance(sup.Code, "GOLD"));
            Assert.Equal(JTokenType.Null, Api.Get($"api/purchase/getPurchase?PurchaseNo={no}&BranchId=0").Type);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/purchase/returnPurchase?PurchaseNo=" + no).Status);

            // delete: the bill's vouchers no longer count
            Api.Post("api/purchase/savePurchase", Purchase(sup, DateTime.Today, 80000, 30000, 0, Line("D1", 4, 80000)));
            no = (int)Api.Get("api/purchase/purchaseMax");
            Assert.Equal(-50000m, Balance(sup.Code));
            Assert.Equal(no, (int)Api.Get($"api/purchase/deletePurchase?PurchaseNo={no}&BranchId=0")["PurchaseNo"]);
            Assert.Equal(0m, Balance(sup.Code));
            Assert.Equal(JTokenType.Null, Api.Get($"api/purchase/getPurchase?PurchaseNo={no}&BranchId=0").Type);
            Assert.Equal(JTokenType.Null, Api.Get($"api/purchase/deletePurchase?PurchaseNo={no}&BranchId=0").Type);
        }

        [Fact]
        public void J33_PurchaseDayFigures()
        {
            var sup = Party("PSup", 2, "Supplier", 2);
            var day = OddDay();
            string url = "api/purchase/totalPurchaseNet?Dfrom=" + day.ToString("yyyy-MM-dd");
            var before = Api.Get(url);
            Api.Post("api/purchase/savePurchase", Purchase(sup, day, 300000, 0, 3, Line("F1", 10, 200000, gross: 11), Line("F2", 5, 100000, gross: 6)));
            Api.Post("api/purchase/savePurchase", Purchase(sup, day, 20000, 0, 0, Line("F3", 1, 20000)));
            int no = (int)Api.Get("api/purchase/purchaseMax");
            var after = Api.Get(url);
            Assert.Equal(16m, (decimal)after["TotalAvailableWeight"] - (decimal)before["TotalAvailableWeight"]);
            Assert.Equal(18m, (decimal)after["TotalProfitLoss"] - (decimal)before["TotalProfitLoss"]);   // gross weight
            Assert.Equal(3m, (decimal)after["GoldPayment"] - (decimal)before["GoldPayment"]);           // once per bill, not per line

            Api.Get($"api/purchase/deletePurchase?PurchaseNo={no}&BranchId=0");                      // deleted bills drop out
            Assert.Equal(15m, (decimal)Api.Get(url)["TotalAvailableWeight"] - (decimal)before["TotalAvailableWeight"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/purchase/totalPurchaseNet?Dfrom=notadate").Status);
        }

        // ------------------------------------------------------------------ sale

        [Fact]
        public void J34_Sale()
        {
            var cust = Party("PCust", 1, "Customer", 1);
            var tags = Tags((10, 150000, 200000), (5, 70000, 100000), (3, 45000, 60000));
            int max = (int)Api.Get("api/sale/SaleMax");
            var r = Api.Post("api/sale/saveSale", Sale(cust, DateTime.Today, max + 1, 100000, SaleLine(tags[0], 10, 200000), SaleLine(tags[1], 5, 100000)));
            int no = (int)r["val"];
            Assert.Equal(max + 1, no);
            Assert.Equal(no, (int)Api.Get("api/sale/SaleMax"));

            var s = Api.Get($"api/sale/getSale?SaleNo={no}&BranchId=0");
            Assert.Equal(cust.Code, (string)s[0]["AccountNo"]);
            Assert.Equal(no.ToString(), (string)s[0]["BillNo"]);                                        // no bill-book number: the sale number
            Assert.Equal(tags.Take(2).OrderBy(t => t), s[1].Select(l => (string)l["TagNo"]).OrderBy(t => t));
            Assert.Equal(100000m, (decimal)s[0]["paymentVm"]["CurrencyDetails"][0]["Amount"]);
            Assert.Contains(Api.Get("api/sale/RecentSales"), x => (int)x["SaleNo"] == no);
            Assert.Contains(Api.Get("api/sale/SaleList?childCode=" + cust.Code), x => (int)x["SaleNo"] == no);
            Assert.Equal(tags.Take(2).OrderBy(t => t), Api.Get("api/sale/saleTagList?code=" + cust.Code).Select(t => (string)t).OrderBy(t => t));
            Assert.Equal(JTokenType.Null, Api.Get("api/stocks/getStockCheckTagNo?tag=" + tags[0]).Type);   // sold out
            Assert.Equal(200000m, Balance(cust.Code));                                                  // SAV 300000, CARV 100000

            // edit: tag 1 stays, tag 2 goes back to stock, tag 3 is added, 120000 received
            var edit = Sale(cust, DateTime.Today, no, 120000, SaleLine(tags[0], 10, 200000), SaleLine(tags[2], 3, 60000));
            edit["Update"] = 1; edit["SaleNo"] = no; edit["SalesNo"] = s[0]["SalesNo"]; edit["BranchId"] = s[0]["BranchId"];
            edit["SalesDetails"][0]["Id"] = s[1].First(l => (string)l["TagNo"] == tags[0])["Id"];
            edit["SalesDetails"][0]["UniqueId"] = s[1].First(l => (string)l["TagNo"] == tags[0])["UniqueId"];
            edit["SalesDetails"][0]["BranchId"] = edit["SalesDetails"][1]["BranchId"] = s[0]["BranchId"];
            edit["SalesDetails1"] = s[1];
            Assert.Equal(no, (int)Api.Post("api/sale/saveSale", edit)["val"]);
            Assert.Equal(new[] { tags[0], tags[2] }.OrderBy(t => t), Api.Get("api/sale/saleTagList?code=" + cust.Code).Select(t => (string)t).OrderBy(t => t));
            Assert.Equal(tags[1], (string)Api.Get("api/stocks/getStockCheckTagNo?tag=" + tags[1])["TagNo"]);
            Assert.Equal(140000m, Balance(cust.Code));
            var edited = Api.Get($"api/sale/getSale?SaleNo={no}&BranchId=0")[1];                     // the kept line keeps its line id, the new line gets a new one
            Assert.Equal((int)s[1].First(l => (string)l["TagNo"] == tags[0])["UniqueId"], (int)edited.First(l => (string)l["TagNo"] == tags[0])["UniqueId"]);
            Assert.Equal(2, edited.Select(l => (int)l["UniqueId"]).Distinct().Count());

            // in-bill return: a later bill takes tag 3 back and sells tag 2 again
            var ret = Sale(cust, DateTime.Today, no + 1, 0, SaleLine(tags[1], 5, 100000), SaleLine(tags[2], 3, 60000, "Return"));
            ret["ReturnBillinCash"] = 60000;
            Api.Post("api/sale/saveSale", ret);
            Assert.Equal(new[] { tags[0], tags[1] }.OrderBy(t => t), Api.Get("api/sale/saleTagList?code=" + cust.Code).Select(t => (string)t).OrderBy(t => t));
            Assert.Equal(180000m, Balance(cust.Code));                                                  // + SAV 100000 - SRV 60000
            var retLine = Api.Get($"api/sale/getSale?SaleNo={(int)Api.Get("api/sale/SaleMax")}&BranchId=0")[1].Single();
            Assert.DoesNotContain((int)retLine["UniqueId"], edited.Select(l => (int)l["UniqueId"]));     // a new bill's line ids follow the highest one

            // an edit that fails part way (its account does not exist) leaves the sale as it was
            var failing = (JObject)edit.DeepClone();
            failing["ChildAccounts"]["ChildCode"] = "1-999-99999";
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/sale/saveSale", failing).Status);
            Assert.Equal(new[] { tags[0] }, Api.Get($"api/sale/getSale?SaleNo={no}&BranchId=0")[1].Select(l => (string)l["TagNo"]));
            Assert.Equal(180000m, Balance(cust.Code));

            // a split: 4 of a 10 g tag are sold under a new tag; the split keeps the 6 g left
            string whole = Tags((10, 100000, 200000))[0];
            var split = SaleLine(whole, 4, 80000);
            split["IsSplit"] = "True"; split["ItemId"] = Api.Get("api/stocks/getStockCheckTagNo?tag=" + whole)["ItemId"]; split["StonesDetails"] = new JArray();
            int splitNo = (int)Api.Post("api/sale/saveSale", Sale(cust, DateTime.Today, 0, 0, split))["val"];
            string part = (string)Api.Get($"api/sale/getSale?SaleNo={splitNo}&BranchId=0")[1].Single()["TagNo"];
            Assert.NotEqual(whole, part);
            Assert.Equal(6m, (decimal)Api.Get($"api/stocks/getStockTagNos?tag={part}&val=1&saleStatus=split")[3]["NetWeight"]);

            // errors: edit of an unknown sale; a sale for an account that does not exist saves nothing
            edit["SalesNo"] = int.MaxValue;
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/sale/saveSale", edit).Status);
            int last = (int)Api.Get("api/sale/SaleMax");
            var bad = Sale(("1-999-99999", 0, "Nobody"), DateTime.Today, last + 1, 0, SaleLine(tags[2], 3, 60000));
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/sale/saveSale", bad).Status);
            Assert.Equal(last, (int)Api.Get("api/sale/SaleMax"));
            Assert.NotEqual(JTokenType.Null, Api.Get("api/stocks/getStockCheckTagNo?tag=" + tags[2]).Type);
        }

        [Fact]
        public void J35_SaleDelete()
        {
            var cust = Party("PCust", 1, "Customer", 1);
            var tags = Tags((4, 50000, 80000), (2, 25000, 40000));
            int no = (int)Api.Post("api/sale/saveSale", Sale(cust, DateTime.Today, (int)Api.Get("api/sale/SaleMax") + 1, 20000,
                SaleLine(tags[0], 4, 80000), SaleLine(tags[1], 2, 40000)))["val"];
            Assert.Equal(100000m, Balance(cust.Code));

            var d = Api.Delete($"api/sale/deleteSale?SaleNo={no}&Remarks=wrong&BranchId=0");
            Assert.Equal("Deleted", (string)d["Status"]);
            Assert.Equal(0m, Balance(cust.Code));
            Assert.Empty(Api.Get("api/sale/saleTagList?code=" + cust.Code));
            Assert.All(tags, t => Assert.Equal(t, (string)Api.Get("api/stocks/getStockCheckTagNo?tag=" + t)["TagNo"]));
            Assert.Equal(JTokenType.Null, Api.Get($"api/sale/getSale?SaleNo={no}&BranchId=0")[0].Type);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Delete, $"api/sale/deleteSale?SaleNo={no}&Remarks=again&BranchId=0").Status);
        }

        [Fact]
        public void J36_SaleFigures()
        {
            var cust = Party("PCust", 1, "Customer", 1);
            var tags = Tags((10, 150000, 200000), (5, 70000, 100000));
            var day = OddDay();
            string d = day.ToString("yyyy-MM-dd");
            decimal plBefore = (decimal)Api.Get("api/Sale/PLA?Dfrom=" + d);
            var todayBefore = Api.Get("api/sale/SaleToday?date=" + d)["Sale"];

            var sale = Sale(cust, day, (int)Api.Get("api/sale/SaleMax") + 1, 0, SaleLine(tags[0], 10, 200000), SaleLine(tags[1], 5, 100000));
            sale["vat"] = 15000;
            int no = (int)Api.Post("api/sale/saveSale", sale)["val"];
            Assert.Equal(80000m + 15000m, (decimal)Api.Get("api/Sale/PLA?Dfrom=" + d) - plBefore);       // price less cost, plus the VAT
            var today = Api.Get("api/sale/SaleToday?date=" + d)["Sale"];
            Assert.Equal(300000m, (decimal)today["Amount"] - (decimal)todayBefore["Amount"]);
            Assert.Equal(15m, (decimal)today["Weight"] - (decimal)todayBefore["Weight"]);

            var rows = Api.Get($"api/Sale/Report?fromDate={d}&toDate={d}&accCode={cust.Code}");
            Assert.Equal(tags.OrderBy(t => t), rows.Select(x => (string)x["TagNo"]).OrderBy(t => t));
            Assert.All(rows, x => { Assert.Equal(no, (int)x["No"]); Assert.Equal(cust.Name, (string)x["CustomerName"]); Assert.Equal(300000m, (decimal)x["Balance"]); });
            Assert.Empty(Api.Get($"api/Sale/Report?fromDate={d}&toDate={d}&accCode={cust.Code}&karat=18K"));

            // edit: the report of edits shows the line as it was before
            var s = Api.Get($"api/sale/getSale?SaleNo={no}&BranchId=0");
            var edit = Sale(cust, day, no, 0, SaleLine(tags[0], 9, 180000));
            edit["Update"] = 1; edit["SaleNo"] = no; edit["SalesNo"] = s[0]["SalesNo"]; edit["BranchId"] = s[0]["BranchId"];
            edit["SalesDetails"][0]["BranchId"] = s[0]["BranchId"];
            edit["SalesDetails1"] = s[1];
            Api.Post("api/sale/saveSale", edit);
            string logDay = ((DateTime)s[1][0]["CreatedOn"]).ToString("yyyy-MM-dd");
            var edits = Api.Get($"api/Sale-Edit/Report?fromDate={logDay}&toDate={logDay}").Where(x => (string)x["TagNo"] == tags[0]).ToList();
            Assert.Single(edits);
            Assert.Equal(200000m, (decimal)edits[0]["TotalPrice"]);
            Assert.Equal(10m, (decimal)edits[0]["NetWeight"]);
            Assert.Equal(30000m, (decimal)Api.Get("api/Sale/PLA?Dfrom=" + d) - plBefore);                // the edited bill has no VAT
        }

        // ------------------------------------------------------------------ helpers

        /// <summary>A new party account (api/account/add) with its ledger account.</summary>
        static (string Code, int Id, string Name) Party(string prefix, int typeId, string typeName, int headCode)
        {
            string name = Api.Unique(prefix);
            var data = Api.Post("api/account/add", new { Name = name, AccountTypeId = typeId, IsActive = true, update = 1, MobileNo = "",
                AccountTypes = new { AccountTypeId = typeId, Name = typeName, HeadCode = headCode } })["data"];
            return ((string)data["ChildCode"], (int)data["AccountMasterId"], name);
        }

        /// <summary>A new item and one stock tag per (weight, cost, price); returns the tag numbers.</summary>
        static string[] Tags(params (decimal W, decimal Cost, decimal Price)[] t)
        {
            string abb = "P" + Api.Unique("").Substring(6);                // sale delete logs and returns keep 10 characters of a tag
            Api.Post("api/items/saveItem", new { ItemName = "Item" + abb, Abbreviation = abb, update = 0 });
            var tags = t.Select((x, i) => abb + "-" + (i + 1)).ToArray();
            Api.Post("api/stocks/add", new { update = 0, StockList = t.Select((x, i) => new { TagNo = tags[i], Item = new { ItemName = "Item" + abb },
                StockDate = DateTime.Today, NetWeight = x.W, GrossWeight = x.W, TotalWeight = x.W, Qty = 1, Karat = "22K", ItemCost = x.Cost,
                ItemPrice = x.Price, ItemType = "Gold", Status = "Available", ItemFor = "Stock", IndexNo = 1, StoneDetails = new object[0], Images = new object[0] }) });
            return tags;
        }

        /// <summary>The account's voucher balance (Dr − Cr) of one type, through api/voucher/getAccountBalances.</summary>
        static decimal Balance(string code, string type = "CASH")
        {
            var r = Api.Get("api/voucher/getAccountBalances?code=" + code)[0];
            return r.Type == JTokenType.Null ? 0m : r.Where(b => string.Equals((string)b["Type"], type, StringComparison.OrdinalIgnoreCase)).Sum(b => (decimal)b["Balance"]);
        }

        /// <summary>A day in the past no other test uses, so that day totals change only by what the test posts.</summary>
        static DateTime OddDay() => new DateTime(2001, 1, 1).AddDays(new Random().Next(0, 7000));

        static JObject Line(string code, decimal weight, decimal price, int id = 0, int unique = 0, decimal? gross = null) => JObject.FromObject(new
        {
            PurcahseDetailId = id, UniqueId = unique, PStatus = "Purchase", PurchaseLineCode = code, Image = "", ItemType = "Gold", ItemId = 1, ItemName = "Ring",
            GrossWeight = gross ?? weight, NetWeight = weight, Karat = "22K", Quantity = 1, TotalPrice = price, ItemRate = price / weight, BranchId = 1
        });

        /// <summary>A purchase bill (cash bill, cash paid, gold paid) as the purchase page posts it.</summary>
        static JObject Purchase((string Code, int Id, string Name) sup, DateTime date, decimal total, decimal cash, decimal gold, params JObject[] lines)
        {
            var payments = JObject.FromObject(new { CurrencyDetails = new object[0], GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0] });
            if (cash > 0) payments["CurrencyDetails"] = JArray.FromObject(new[] { new { PaymentId = 1, PaymentType = "Cash", ConvertType = "Cash", CurrencyRate = 1, Net = cash, Amount = cash, Date = date, Status = "Paid", Vno = "CAPV", MasterType = "Currency" } });
            if (gold > 0) payments["GoldDetails"] = JArray.FromObject(new[] { new { PaymentId = 2, PaymentType = "Gold", ConvertType = "Gold", Weight = gold, Pureweight = gold, Net = gold, Karat = "24K", Date = date, Status = "Paid", Vno = "GOPV", MasterType = "Mattel", Description = gold + " gram paid" } });
            return JObject.FromObject(new
            {
                Update = 0, PurchaseDate = date, BillNo = "", Description = "test", TotalQty = lines.Length, TotalWeight = lines.Sum(l => (decimal)l["NetWeight"]),
                TotalPrice = total, PurchaseBillinCash = total, BillinCash = total, CashPayment = cash, GoldPayment = gold, CashBalance = total - cash,
                ChildAccounts = new { ChildCode = sup.Code, ChildName = sup.Name, AccountMasters = new { AccountMasterId = sup.Id } },
                PurcahseDetails = lines, StoneDetails = new object[0], paymentVm = payments
            });
        }

        static JObject SaleLine(string tag, decimal weight, decimal price, string type = "Sale") => JObject.FromObject(new
        {
            TagNo = tag, ItemName = "Item", ItemType = "Gold", NetWeight = weight, GrossWeight = weight, TWeight = weight, Karat = "22K", Qty = 1,
            ItemRate = price / weight, ItemPrice = price, TotalPrice = price, SType = type, IsSplit = "False", SaleType = "Tag", SalesStoneDetails = new object[0]
        });

        /// <summary>A sale bill as the sale page posts it: the bill in cash, the sold lines, returns and the cash received.</summary>
        static JObject Sale((string Code, int Id, string Name) cust, DateTime date, int saleNo, decimal received, params JObject[] lines)
        {
            var sold = lines.Where(l => (string)l["SType"] == "Sale").ToList();
            decimal total = sold.Sum(l => (decimal)l["TotalPrice"]);
            var cash = received > 0
                ? new[] { new { PaymentId = 1, PaymentType = "Cash", ConvertType = "Cash", CurrencyRate = 1, Net = received, Amount = received, Date = date, Status = "Received", Vno = "CARV", MasterType = "Currency", TransactionId = saleNo, FormType = "Sale", BranchId = 1, ChildCode = cust.Code } }
                : new object[0];
            return JObject.FromObject(new
            {
                Update = 0, SalesDate = date, BillNo = "", TotalQty = sold.Count, TotalWeight = sold.Sum(l => (decimal)l["NetWeight"]), TotalPrice = total, NetPrice = total,
                SaleBillinCash = total, BillinCash = total, CashReceive = received, CashBalance = total - received, RemainingCashBalance = total - received,
                ChildAccounts = new { ChildCode = cust.Code, ChildName = cust.Name, AccountMasters = new { AccountMasterId = cust.Id } }, SalesMenAccount = (object)null,
                SalesDetails = lines,
                paymentVm = new { CurrencyDetails = cash, GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0] }
            });
        }
    }
}
