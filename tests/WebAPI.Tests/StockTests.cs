using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    public class StockTests
    {
        static int seq;

        /// <summary>Letters only, new on every call: tag numbers are the item's abbreviation + digits.</summary>
        static string Letters()
        {
            long n = DateTime.Now.Ticks / 10000 + Interlocked.Increment(ref seq);
            string s = "";
            for (int i = 0; i < 9; i++) { s = (char)('A' + n % 26) + s; n /= 26; }
            return s;
        }

        class ItemRef { public int Id; public string Name, Abb; }

        static ItemRef NewItem()
        {
            string abb = Letters();
            JToken d = Api.Post("api/items/saveItem", new { ItemName = "Item" + abb, Abbreviation = abb })["data"];
            return new ItemRef { Id = (int)d["ItemId"], Name = (string)d["ItemName"], Abb = abb };
        }

        static JObject Diamond()
        {
            Api.Post("api/stones/type", new { StoneTypeName = "Diamond" });
            return (JObject)Api.Get("api/stones/type").Single(t => (string)t["StoneTypeName"] == "Diamond");
        }

        static JObject NewStoneType()
        {
            string name = "Stone" + Letters();
            Assert.Equal("SuccessfullSave", (string)Api.Post("api/stones/type", new { StoneTypeName = name }));
            return (JObject)Api.Get("api/stones/type").Single(t => (string)t["StoneTypeName"] == name);
        }

        /// <summary>A tag as the tagging screen sends it to api/stocks/add.</summary>
        static JObject Tag(ItemRef item, string tag, decimal net, string karat = "22K", string date = "2024-05-01",
            object stones = null, object images = null, object design = null) => JObject.FromObject(new
            {
                TagNo = tag, Item = new { ItemId = item.Id, ItemName = item.Name }, StockDate = date, NetWeight = net,
                GrossWeight = net, PureWeight = net * 0.9m, Qty = 1, Karat = karat, ItemType = "Gold", ItemFor = "Stock",
                Status = "Available", IndexNo = 1, Design = design, StoneDetails = stones ?? new object[0], Images = images ?? new object[0]
            });

        static void Add(params JObject[] tags) =>
            Assert.Equal("stock updated successfully", (string)Api.Post("api/stocks/add", new { update = 0, ChildCodeList = new string[0], StockList = tags })["reason"]);

        static void Change(object body) => Assert.Equal("stock updated successfully", (string)Api.Post("api/stocks/add", body)["reason"]);

        /// <summary>The available tag as fetched for edit/delete/damage, or the text "NotFound".</summary>
        static JToken Stock(string tag)
        {
            JToken r = Api.Get("api/stocks/getStockForEditDelDam?tag=" + tag);
            return r.Type == JTokenType.Array ? r[0] : r;
        }

        static JToken DDReturn(string tag, int num) => Api.Post($"api/stocks/DDReturn?tag={tag}&num={num}", null);

        /// <summary>The item's available tags with this stock number (other items may share the number).</summary>
        static JToken[] Batch(int no, ItemRef item) => (Api.Get("api/stocks/getStockByNo?stockNo=" + no)[0] as JArray ?? new JArray()).Where(t => (int)t["ItemId"] == item.Id).ToArray();

        static int MaxStockNo() => Api.Get("api/stocks/stockMax").Select(v => (int)v).FirstOrDefault();

        static string[] Tags(System.Collections.Generic.IEnumerable<JToken> list) => list.Select(t => (string)(t.Type == JTokenType.String ? t : t["TagNo"])).OrderBy(t => t).ToArray();

        /// <summary>A plain 24-bit BMP of the given size (the upload re-encodes whatever it gets as JPEG).</summary>
        static byte[] Bmp(int w, int h)
        {
            int row = (w * 3 + 3) & ~3, size = 54 + row * h;
            var b = new byte[size];
            void Int(int at, int v) { b[at] = (byte)v; b[at + 1] = (byte)(v >> 8); b[at + 2] = (byte)(v >> 16); b[at + 3] = (byte)(v >> 24); }
            b[0] = (byte)'B'; b[1] = (byte)'M'; Int(2, size); Int(10, 54); Int(14, 40); Int(18, w); Int(22, h);
            b[26] = 1; b[28] = 24; Int(34, row * h);
            for (int i = 54; i < size; i++) b[i] = (byte)(i % 251);
            return b;
        }

        static JToken Upload(byte[] image, string fileName)
        {
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(image), "productImage", fileName);
            return Api.Json(Api.Send(HttpMethod.Post, "api/stocks/upload", form));
        }

        static byte[] Download(string path)
        {
            using (var c = new HttpClient())
            {
                var r = c.GetAsync(Api.Http + path.TrimStart('/')).Result;
                Assert.Equal(HttpStatusCode.OK, r.StatusCode);
                return r.Content.ReadAsByteArrayAsync().Result;
            }
        }

        /// <summary>Width and height from a JPEG's start-of-frame marker.</summary>
        static (int W, int H) JpegSize(byte[] j)
        {
            for (int i = 2; i + 9 < j.Length; )
            {
                if (j[i] != 0xFF) { i++; continue; }
                byte m = j[i + 1];
                if (m >= 0xC0 && m <= 0xC3) return ((j[i + 7] << 8) | j[i + 8], (j[i + 5] << 8) | j[i + 6]);
                i += 2 + ((j[i + 2] << 8) | j[i + 3]);
            }
            throw new Xunit.Sdk.XunitException("no JPEG frame");
        }

        [Fact]
        public void J21_TagNewStock()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", rfid = "RF" + item.Abb;
            Assert.Equal(t1, (string)Api.Get($"api/stocks/GenrateTagNo?itemId={item.Id}&abbreviation={item.Abb}&ItemFor=Sale"));
            int before = MaxStockNo();
            JObject type = NewStoneType();
            string img = (string)Upload(Bmp(300, 200), "front.bmp")["fileName"];

            Add(Tag(item, t1, 5.5m, design: new { id = 0, name = rfid }, images: new[] { new { ImageName = img, IsMain = true } },
                    stones: new[] { new { StonesType = type, StoneWeight = 0.5m, Qty = 3, Rate = 10, Price = 30 } }),
                Tag(item, t2, 3.25m, karat: "21K", stones: new[] { new { StonesType = Diamond(), StoneWeight = 0.25m, Qty = 1, Rate = 10, Price = 10 } }));

            JToken s = Stock(t1);
            int no = (int)s["StockNo"];
            Assert.True(no > before && MaxStockNo() >= no);
            Assert.Equal(new[] { t1, t2 }, Tags(Batch(no, item)));
            Assert.Equal("*" + t1 + "*", (string)s["BarCode"]);
            Assert.Equal(5.5m, (decimal)s["NetWeight"]);
            Assert.Equal(item.Id, (int)s["ItemId"]);
            Assert.Equal(rfid, (string)s["DesignName"]);
            Assert.Equal(0.5m, (decimal)s["StoneDetails"].Single()["StoneWeight"]);
            Assert.Equal((string)type["StoneTypeName"], (string)s["StoneDetails"][0]["StonesType"]["StoneTypeName"]);
            // a diamond's weight goes to the first free weight slot; each new tag gets its own unique id
            Assert.Equal(0.25m, (decimal)Stock(t2)["StoneWeight1"]);
            Assert.NotEqual((int)s["UniqueId"], (int)Stock(t2)["UniqueId"]);
            // the uploaded picture moved from ~/Temp to ~/Image under the tag's name
            Assert.Equal(t1 + ".jpg", (string)s["Images"].Single()["ImageName"]);
            Assert.Equal(200, JpegSize(Download("Image/" + t1 + ".jpg")).H);
            Assert.Equal("bad", (string)Api.Get("api/stocks/deleteImage?Image=" + img));

            Assert.Equal(item.Abb + "0003", (string)Api.Get($"api/stocks/GenrateTagNo?itemId={item.Id}&abbreviation={item.Abb}&ItemFor=Sale"));
            Assert.Equal("Already Tagged", (string)Api.Get("api/stocks/TagcAvlCheck?tagNo=" + rfid));
            Assert.Equal("Available For Tag", (string)Api.Get("api/stocks/TagcAvlCheck?tagNo=X" + rfid));

            var r = Api.Send(HttpMethod.Post, "api/stocks/add", new { update = 1, oldTag = "NO" + t1, StockList = new object[0] });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status); Assert.Contains("tag not found", r.Body);
        }

        [Fact]
        public void TagNumber_FollowsHighestNumber_NotHighestText()
        {
            ItemRef item = NewItem();
            Add(Tag(item, item.Abb + "99", 1m), Tag(item, item.Abb + "0100", 1m));   // "..99" sorts last as text
            Assert.Equal(item.Abb + "0101", (string)Api.Get($"api/stocks/GenrateTagNo?itemId={item.Id}&abbreviation=X&ItemFor=Sale"));
        }

        [Fact]
        public void J22_EditDamageDeleteRestore()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", t3 = item.Abb + "0003", t4 = item.Abb + "0004";
            Add(Tag(item, t1, 4m), Tag(item, t2, 2m));
            int no = (int)Stock(t1)["StockNo"];

            // damaged: gone from the available tags, found among the damaged ones until restored
            Change(new { update = 2, oldTag = t1 });
            Assert.Equal("NotFound", (string)Stock(t1));
            Assert.Equal("Damaged", (string)DDReturn(t1, 1)["Status"]);
            Assert.Equal("NotAvailable", (string)DDReturn(t1, 2));
            Change(new { update = 4, oldTag = t1 });
            Assert.Equal("NotAvailable", (string)DDReturn(t1, 1));
            Assert.Equal("Available", (string)Stock(t1)["Status"]);

            // deleted (the record as fetched is logged), then restored
            var rec = (JObject)Stock(t2); rec["update"] = 3; rec["oldTag"] = t2;
            Change(rec);
            Assert.Equal("NotFound", (string)Stock(t2));
            Assert.Equal("Deleted", (string)DDReturn(t2, 2)["Status"]);
            Change(new { update = 5, oldTag = t2 });
            Assert.Equal("NotAvailable", (string)DDReturn(t2, 2));

            // one tag edited: new number and weight, same batch
            var e = (JObject)Stock(t1); e["TagNo"] = t3; e["NetWeight"] = 4.25m;
            Change(new { update = 1, oldTag = t1, StockNo = no, StockList = new[] { e }, ChildCodeList = new string[0] });
            Assert.Equal("NotFound", (string)Stock(t1));
            Assert.Equal(4.25m, (decimal)Stock(t3)["NetWeight"]);

            // the batch edited as a whole: t3 changed, t2 left out (removed), t4 added
            JToken batch = new JArray(Batch(no, item));
            Assert.Equal(new[] { t2, t3 }, Tags(batch));
            var keep = (JObject)batch.Single(b => (string)b["TagNo"] == t3).DeepClone(); keep["NetWeight"] = 4.5m;
            Change(new { update = 6, StockList1 = batch, StockList = new[] { keep, Tag(item, t4, 1.5m) }, ChildCodeList = new string[0] });
            batch = new JArray(Batch(no, item));
            Assert.Equal(new[] { t3, t4 }, Tags(batch));
            Assert.Equal(4.5m, (decimal)batch.Single(b => (string)b["TagNo"] == t3)["NetWeight"]);
            Assert.Equal("NotAvailable", (string)DDReturn(t2, 2));

            var r = Api.Send(HttpMethod.Post, "api/stocks/add", new { update = 2, oldTag = "NO" + t1 });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status); Assert.Contains("tag not found", r.Body);
        }

        static object Row(ItemRef item, int stockNo, string tag, decimal net, long id = 0, int update = 0) => new
        {
            StockId = id, update, StockNo = stockNo, TagNo = tag, ItemId = item.Id, ItemName = item.Name, StockDate = "2024-06-01",
            NetWeight = net, Qty = 1, Karat = "22K", ItemType = "Gold", ItemFor = "Sale", BranchId = 1, IndexNo = 1
        };

        [Fact]
        public void J23_BulkStockSubmit()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002";
            int no = MaxStockNo() + 1;
            JObject type = NewStoneType();
            string img = (string)Upload(Bmp(120, 80), "side.bmp")["fileName"];

            JToken r = Api.Post("api/stocks/stock-submit", new
            {
                StockList = new[] { Row(item, no, t1, 2.5m), Row(item, no, t2, 7.5m) },
                StoneDetails = new[] { new { TagNo = t1, StoneWeight = 0.2m, Qty = 1, StoneTypeId = type["StoneTypeId"], StoneTypeName = type["StoneTypeName"], BranchId = 1 } },
                Images = new[] { new { TagNo = t1, ImageName = img, ImageTempPath = img } }
            });
            Assert.Equal("2 stock entries saved successfully.", (string)r["Message"]);
            Assert.Equal(new[] { t1, t2 }, Tags(Batch(no, item)));
            JToken s = Stock(t1);
            Assert.Equal("*" + t1 + "*", (string)s["BarCode"]);
            Assert.Equal(0.2m, (decimal)s["StoneDetails"].Single()["StoneWeight"]);
            // the picture is moved after the answer
            for (int i = 0; i < 40 && !Stock(t1)["Images"].Any(); i++) Thread.Sleep(500);
            Assert.Equal(t1 + ".jpg", (string)Stock(t1)["Images"].Single()["ImageName"]);
            Assert.Equal(80, JpegSize(Download("Image/" + t1 + ".jpg")).H);

            // one tag updated: weight changed, its stones replaced, its picture kept
            r = Api.Post("api/stocks/stock-submit", new
            {
                StockList = new[] { Row(item, no, t1, 2.75m, (long)s["StockId"], 1) },
                StoneDetails = new[] { new { TagNo = t1, StoneWeight = 0.3m, Qty = 2, StoneTypeId = type["StoneTypeId"], StoneTypeName = type["StoneTypeName"], BranchId = 1 } },
                Images = new[] { new { TagNo = t1, ImageName = t1 + ".jpg" } }
            });
            Assert.Equal("1 stock entries saved successfully.", (string)r["Message"]);
            s = Stock(t1);
            Assert.Equal(2.75m, (decimal)s["NetWeight"]);
            Assert.Equal(0.3m, (decimal)s["StoneDetails"].Single()["StoneWeight"]);
            Thread.Sleep(1000);
            Assert.Equal(t1 + ".jpg", (string)Stock(t1)["Images"].Single()["ImageName"]);

            var bad = Api.Send(HttpMethod.Post, "api/stocks/stock-submit", new { StockList = new object[0] });
            Assert.Equal(HttpStatusCode.BadRequest, bad.Status); Assert.Contains("No stock items provided.", bad.Body);
        }

        [Fact]
        public void J24_TagLookups()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", none = item.Abb + "9999";
            JObject type = NewStoneType();
            Add(Tag(item, t1, 5.5m, stones: new[] { new { StonesType = type, StoneWeight = 0.75m, Qty = 2 } }), Tag(item, t2, 3m));

            JToken net = Api.Get("api/stocks/getNet?tag=" + t1);
            Assert.Equal(5.5m, (decimal)net["Weight"]); Assert.Equal(1, (int)net["Quantity"]);

            Assert.Equal(t1, (string)Api.Get("api/stocks/getStockCheckTagNo?tag=" + t1)["TagNo"]);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Get, "api/stocks/getStockCheckTagNo?tag=" + none).Status);

            JToken forSale = Api.Get($"api/stocks/getStockTagNos?tag={t1}&val=1");
            Assert.Equal("stock", (string)forSale[0]);
            Assert.Equal(0.75m, (decimal)forSale[1]["StoneDetails"].Single()["StoneWeight"]);
            Assert.Equal(t2, (string)Api.Get("api/stocks/getStockTagNos?tag=" + t2)["TagNo"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/stocks/getStockTagNos?tag=" + none).Status);

            JToken fast = Api.Get($"api/stocks/getStockTagNo?tag={t1}&val=2");
            Assert.Equal(item.Name, (string)fast["stock"]["Item"]["ItemName"]);
            Assert.Equal((string)type["StoneTypeName"], (string)fast["stoneDetails"].Single()["StonesType"]["StoneTypeName"]);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Get, $"api/stocks/getStockTagNo?tag={t1}&val=3").Status);

            int no = (int)fast["stock"]["StockNo"];
            Assert.Equal(new[] { t1, t2 }, Tags(Batch(no, item)));
            Assert.Equal(3m, (decimal)Api.Post($"api/Stocks?tag={t2}&branchId=1", null)["NetWeight"]);
        }

        [Fact]
        public void J25_TagListsAndSearch()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", t3 = item.Abb + "0003";
            Add(Tag(item, t1, 2.5m, date: "2024-03-01"), Tag(item, t2, 4m, date: "2024-04-01"), Tag(item, t3, 6m, date: "2024-05-01"));

            Assert.Equal(new[] { t1, t2, t3 }, Tags(Api.Get($"api/stocks/getTagNoList?itemId={item.Id}&type=Gold&status=Available")));
            Assert.Equal(new[] { t2, t3 }, Tags(Api.Get($"api/stocks/getTagNoList?itemId={item.Id}&type=null&status=Available&fWeight=3&tWeight=7")));
            string multi = $"api/stocks/getTagListByMultiSelection?itemId={item.Id}&itemType=Gold&itemFor=Sale&ChildCode=&status=Available";
            Assert.Equal(new[] { t2 }, Tags(Api.Get(multi + "&fDate=2024-03-15&tDate=2024-05-31&fWeight=1&tWeight=5")));
            Assert.Equal(new[] { t2, t3 }, Tags(Api.Get(multi + "&fDate=2024-03-15&tDate=2024-05-31&fWeight=0&tWeight=5")));

            Change(new { update = 2, oldTag = t2 });
            Assert.Equal(new[] { t1, t3 }, Tags(Api.Get(multi + "&fDate=&tDate=")));
            Assert.Equal(new[] { t1, t2, t3 }, Tags(Api.Get("api/stocks/getTagList?itemId=" + item.Id)["data"]));
        }

        static JObject Line(ItemRef item, string type, string karat, decimal net) => JObject.FromObject(new
        {
            PStatus = "Purchase", Image = "", PurchaseLineCode = Letters(), ItemId = item.Id, ItemName = item.Name, ItemType = type, Karat = karat,
            NetWeight = net, GrossWeight = net, Quantity = 3, BranchId = 1
        });

        /// <summary>A purchase from a new supplier as the purchase screen saves it (J31), nothing paid.</summary>
        static void Buy(string date, params JObject[] lines)
        {
            JToken sup = Api.Post("api/account/add", new { Name = Api.Unique("StockSup"), MobileNo = "", IsActive = true, update = 1,
                AccountTypes = new { AccountTypeId = 2, Name = "Supplier", HeadCode = 2 } })["data"];
            Assert.Equal("Purchase Updated Successfully", (string)Api.Post("api/purchase/savePurchase", new
            {
                Update = 0, PurchaseDate = date, BillNo = "", PurcahseDetails = lines, StoneDetails = new object[0],
                ChildAccounts = new { ChildCode = sup["ChildCode"], ChildName = sup["Name"], AccountMasters = new { AccountMasterId = sup["AccountMasterId"] } },
                paymentVm = new { CurrencyDetails = new object[0], GoldDetails = new object[0], ChequeDetails = new object[0], OnlineDetails = new object[0] }
            })["message"]);
        }

        [Fact]
        public void J26_AvailableWeights()
        {
            decimal total = (decimal)Api.Get("api/stocks/stockTotalWeight");
            ItemRef item = NewItem();
            Add(Tag(item, item.Abb + "0001", 5.5m), Tag(item, item.Abb + "0002", 2.25m));
            Assert.Equal(total + 7.75m, (decimal)Api.Get("api/stocks/stockTotalWeight"));
            Change(new { update = 2, oldTag = item.Abb + "0002" });
            Assert.Equal(total + 5.5m, (decimal)Api.Get("api/stocks/stockTotalWeight"));

            // bought (bulk) weight: by item and karat, silver by item; the day's total up to a date
            string day = "2024-06-10", url = "api/stocks/GetAvlWeight?date=" + day;
            decimal bulk = (decimal)Api.Get(url)["data"]["Weight"];
            decimal DayBefore() => (decimal)Api.Get("api/stocks/GetAvlWeight?date=2024-06-09")["data"]["Weight"];
            decimal dayBefore = DayBefore();
            Buy(day, Line(item, "Gold", "22K", 10.5m), Line(item, "Gold", "21K", 4.5m), Line(item, "Silver", "925", 8.25m));
            Assert.Equal(10.5m, (decimal)Api.Get($"api/stocks/getItemKaratAvlWeight?itemId={item.Id}&karat=22K&itemType=Gold")["data"]["Weight"]);
            JToken silver = Api.Get($"api/stocks/getItemKaratAvlWeight?itemId={item.Id}&karat=925&itemType=Silver")["data"];
            Assert.Equal(8.25m, (decimal)silver["Weight"]); Assert.Equal(3, (int)silver["Quantity"]);
            Assert.Equal(bulk + 23.25m, (decimal)Api.Get(url)["data"]["Weight"]);
            Assert.Equal(dayBefore, DayBefore());
            var r = Api.Send(HttpMethod.Get, "api/stocks/getItemKaratAvlWeight?itemId=0&karat=22K");
            Assert.Equal(HttpStatusCode.InternalServerError, r.Status); Assert.Contains("Please Select Item Or Karat", r.Body);

            // scrap gold: what goes to melting (galai) is no longer available
            if (!Api.Get("api/items/getAllItems").Any(i => (string)i["ItemName"] == "Scrap Gold" || (string)i["ItemName"] == "Old Gold"))
                Api.Post("api/items/saveItem", new { ItemName = "Scrap Gold", Abbreviation = "SCRAP" + Letters() });
            decimal scrap = (decimal)Api.Get("api/stocks/OldGoldWithOutKarat?itemType=Gold")["data"]["Weight"];
            Api.Post("api/stocks/addGalai", new[] { new { GalaiNo = 0, FMeltDate = "2024-06-01", TMeltDate = "2024-06-01", Date = "2024-06-01", GoldForMelting = 1.75m, Extra = 1 } });
            Assert.Equal(scrap - 1.75m, (decimal)Api.Get("api/stocks/OldGoldWithOutKarat?itemType=Gold")["data"]["Weight"]);
        }

        [Fact]
        public void J27_Galai()
        {
            int no = (int)Api.Get("api/stocks/MaxGaiaiId") + 1, bill = (int)(DateTime.Now.Ticks / 10000 % 1000000000);
            object Melt(int billNo, decimal weight) => new { GalaiNo = no, BillNo = billNo, FMeltDate = "2024-06-01", TMeltDate = "2024-06-02", Date = "2024-06-02", GoldForMelting = weight, Karat = "22K", Extra = 1 };
            Assert.Equal("Save Successfully", (string)Api.Post("api/stocks/addGalai", new[] { Melt(bill, 12.5m), Melt(bill + 1, 7.25m) })["Success"]);
            Assert.Equal(no, (int)Api.Get("api/stocks/MaxGaiaiId"));

            JToken[] Pending() => Api.Get("api/stocks/galaiToday").Where(g => (int)g["GalaiNo"] == no).ToArray();
            JToken second = Pending().Single(g => (int)g["BillNo"] == bill + 1);
            Assert.Equal(2, Pending().Length);
            Assert.Equal(7.25m, (decimal)second["GoldForMelting"]);

            var done = Api.Put("api/stocks/galaiupdate/" + second["GaiaiId"],
                new { GoldForMelting = 7.25m, Loss = 0.25m, BarWeight = 7m, TotalPureWeight = 6.42m, Desciption = "melted" });
            Assert.Equal("Galai data updated successfully.", (string)done);
            Assert.Equal(new[] { bill }, Pending().Select(g => (int)g["BillNo"]));
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Put, "api/stocks/galaiupdate/0", new { Loss = 1 }).Status);
        }

        [Fact]
        public void J28_StockTransfers()
        {
            int to = (int)Api.Post("api/branch", new { name = Api.Unique("StockBranch") })["data"]["id"];
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", note = Api.Unique("scrap");
            Add(Tag(item, t1, 3m), Tag(item, t2, 4m));

            Assert.Equal("Stock Transfered Successfully", (string)Api.Post("api/stocks/addStockTransfer", new[] { new { ItemId = item.Id, TagNo = t1, To = to, Date = "2024-06-05" } })["m"]);
            Assert.Equal(to, (int)Api.Get($"api/stocks/getStockTagNo?tag={t1}&val=4")["stock"]["IndexNo"]);
            Assert.Equal(1, (int)Api.Get($"api/stocks/getStockTagNo?tag={t2}&val=4")["stock"]["IndexNo"]);

            // scrap weight sent to this branch waits until it is accepted
            Api.Post("api/stocks/addStockTransfer", new[] { new { ItemId = item.Id, TagNo = "Pending", To = 1, Date = "2024-06-05", ScracpWeight = 3.5m, NetScracpWeight = 3.2m, Karat = 22, Description = note } });
            JToken p = Api.Get("api/stocks/PendingStockTransfer").Single(x => (string)x["Description"] == note);
            Assert.Equal(3.5m, (decimal)p["ScracpWeight"]);
            Assert.Equal((string)Api.Get("api/branch", true)["data"].Single(b => (int)b["id"] == 1)["name"], (string)p["UserId"]);
            Api.Post("api/stocks/AcceptedStockTransfer?id=" + p["Id"], null);
            Assert.DoesNotContain(Api.Get("api/stocks/PendingStockTransfer"), x => (string)x["Description"] == note);
        }

        [Fact]
        public void J29_ProductImages()
        {
            JToken up = Upload(Bmp(1600, 400), "summer sale.bmp");
            string name = (string)up["fileName"];
            Assert.StartsWith("summer-sal", name); Assert.EndsWith(".jpg", name);
            Assert.Equal("/Temp/" + name, (string)up["imageUrl"]);
            Assert.Equal((1024, 256), JpegSize(Download(up["imageUrl"].ToString())));
            Assert.Equal((300, 200), JpegSize(Download(Upload(Bmp(300, 200), "small.bmp")["imageUrl"].ToString())));

            Assert.Equal("ok", (string)Api.Get("api/stocks/deleteImage?Image=" + name));
            Assert.Equal("bad", (string)Api.Get("api/stocks/deleteImage?Image=" + name));
            Assert.Equal("No file uploaded.", (string)Api.Json(Api.Send(HttpMethod.Post, "api/stocks/upload", new MultipartFormDataContent { { new StringContent("x"), "other" } }))["error"]);
        }

        static string Pdf(string page)
        {
            var r = Api.Send(HttpMethod.Get, page, anonymous: true);
            Assert.Equal(HttpStatusCode.OK, r.Status);
            int at = r.Body.IndexOf("data:application/pdf;base64,", StringComparison.Ordinal);
            Assert.True(at > 0, r.Body);
            at += "data:application/pdf;base64,".Length;
            return Encoding.GetEncoding(1252).GetString(Convert.FromBase64String(r.Body.Substring(at, r.Body.IndexOf('"', at) - at)));
        }

        [Fact]
        public void J30_BarcodeLabels()
        {
            ItemRef item = NewItem();
            string t1 = item.Abb + "0001", t2 = item.Abb + "0002", t3 = item.Abb + "0003";
            Add(Tag(item, t1, 1.25m), Tag(item, t2, 2.5m), Tag(item, t3, 3.75m));
            int no = (int)Stock(t1)["StockNo"];

            Assert.Contains("successfully", (string)Api.Post("api/stocks/tagListforBarCode", new { tagList = new[] { new { name = t1 }, new { name = t3 } } })["m"]);
            string pdf = Pdf("Rpt/BarCode.aspx?selectionType=manualStock&ItemType=Gold");
            Assert.Contains("(Report: Barcode.rdlc)", pdf);
            Assert.Contains(@"RDLCBarCodeDataSet \(1 rows\)", pdf);   // two labels a row
            Assert.Contains("*" + t1 + "*", pdf); Assert.Contains("*" + t3 + "*", pdf); Assert.DoesNotContain(t2, pdf);

            pdf = Pdf($"Rpt/BarcodeGenerator.aspx?selectionType=rangeStock&ItemType=Gold&tagFrom={t2}&tagTo={t3}");
            Assert.Contains(t2, pdf); Assert.Contains(t3, pdf); Assert.DoesNotContain(t1, pdf);

            pdf = Pdf($"Rpt/BarcodeGenerator.aspx?selectionType=completeStock&item={item.Id}&stockNo={no}");
            Assert.Contains(@"RDLCBarCodeDataSet \(2 rows\)", pdf);
            Assert.Contains("3.750", pdf); Assert.Contains(item.Name, pdf);
        }
    }
}
