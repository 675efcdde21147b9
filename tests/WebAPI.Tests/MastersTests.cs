using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    public class MastersTests
    {
        static string Text(JToken t) => (string)t;

        /// <summary>One tag of the item through api/stocks/add (J21), with the given stones.</summary>
        static void TagStock(string itemName, string itemType, params object[] stones) =>
            Assert.Contains("successfully", Api.Post("api/stocks/add", new
            {
                update = 0,
                StockList = new[] { new {
                    StockDate = DateTime.Today.ToString("yyyy-MM-dd"), TagNo = Api.Unique("M"), Item = new { ItemName = itemName },
                    ItemType = itemType, Status = "Available", ItemFor = "Sale", NetWeight = 5, GrossWeight = 5.5, Karat = "22K",
                    StoneDetails = stones,
                    Images = new object[0] } }
            }).ToString());

        [Fact]
        public void J10_BanksAndAccountHolders()
        {
            string a = Api.Unique("bank a"), b = Api.Unique("bank b");
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Post, "api/banks/add", new { BankName = a, update = 0 }, anonymous: true).Status);
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/banks/add", new { BankName = a, update = 0 })));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/banks/add", new { BankName = b, update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/banks/add", new { BankName = a.ToUpper(), update = 0 })));
            JToken banks = Api.Get("api/Banks/getBanks");
            int idA = (int)banks.Single(x => Text(x["BankName"]) == a.ToUpper())["BankId"], idB = (int)banks.Single(x => Text(x["BankName"]) == b.ToUpper())["BankId"];

            // a holder gets a "<No> In Hand" ledger account under Current Asset and a party row; the bank is then in use
            string no = Api.Unique("AC"), name = Api.Unique("holder");
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/bankAccountHolders/add", new { AccountHolderNo = no, AccountHolderName = name, Bank = new { BankId = idA }, update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/bankAccountHolders/add", new { AccountHolderNo = no, AccountHolderName = "x", Bank = new { BankId = idB }, update = 0 })));
            JToken holder = Api.Get("api/bankAccountHolders/getBankAccountHolders").Single(h => Text(h["AccountHolderNo"]) == no);
            Assert.Equal(a.ToUpper(), Text(holder["Bank"]["BankName"]));
            Assert.StartsWith("1-001-", Text(holder["childCode"]));
            Assert.False((bool)holder["isItemUsed"]);
            JToken party = Api.Get("api/account/GetAllAccountMaster?page=1&pageSize=50&search=" + Uri.EscapeDataString(holder["AccountHolderName"].ToString()))["data"].Single();
            Assert.Equal(Text(holder["childCode"]), Text(party["ChildCode"]));
            Assert.Equal("Current Asset", Text(party["Type"]));
            Assert.Equal(new[] { no }, Api.Get("api/bankAccountHolders/getBankAccountHolder?id=" + idA).Select(h => Text(h["AccountHolderNo"])));
            banks = Api.Get("api/Banks/getBanks");
            Assert.True((bool)banks.Single(x => (int)x["BankId"] == idA)["isItemUsed"]);
            Assert.False((bool)banks.Single(x => (int)x["BankId"] == idB)["isItemUsed"]);

            // updates: the holder moves to bank B; bank B cannot take bank A's name
            holder["AccountHolderNo"] = no + "X"; holder["Bank"] = new JObject { ["BankId"] = idB }; holder["update"] = -1;
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/bankAccountHolders/add", holder)));
            Assert.Equal(new[] { no + "X" }, Api.Get("api/bankAccountHolders/getBankAccountHolder?id=" + idB).Select(h => Text(h["AccountHolderNo"])));
            Assert.Equal("duplicate", Text(Api.Post("api/banks/add", new { BankId = idB, BankName = a, update = -1 })));
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/banks/add", new { BankId = idA, BankName = a + "z", update = -1 })));

            Assert.Equal("Successfull", Text(Api.Delete("api/banks/delete?id=" + idA)));
            Assert.DoesNotContain(Api.Get("api/Banks/getBanks"), x => (int)x["BankId"] == idA);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Delete, "api/banks/delete?id=" + idA).Status);
        }

        [Fact]
        public void J11_Branches()
        {
            string a = Api.Unique("Branch A"), b = Api.Unique("Branch B");
            JToken ba = Api.Post("api/branch", new { name = a, address = "Street 1", phoneNo = "111" })["data"];
            JToken bb = Api.Post("api/branch", new { name = b, address = "Street 2", phoneNo = "222" })["data"];
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/branch", new { name = a }).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Put, "api/branch", new { id = (int)bb["id"], name = a }).Status);
            Api.Put("api/branch", new { id = (int)bb["id"], name = b + "x", address = "Street 3", phoneNo = "333" });
            JToken list = Api.Get("api/branch", anonymous: true)["data"];
            Assert.Equal("Street 1", Text(list.Single(x => (int)x["id"] == (int)ba["id"])["address"]));
            Assert.Equal("Street 3", Text(list.Single(x => Text(x["name"]) == b + "x")["address"]));

            Api.Delete("api/branch/" + ba["id"]); Api.Delete("api/branch/" + bb["id"]);
            Assert.DoesNotContain(Api.Get("api/branch")["data"], x => (int)x["id"] == (int)ba["id"] || (int)x["id"] == (int)bb["id"]);
            // a deleted branch's name can be used again; an unknown id is refused
            Api.Put("api/branch", new { id = (int)bb["id"], name = a, deleteStatus = true });
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Delete, "api/branch/0").Status);
        }

        [Fact]
        public void J12_CountriesStatesCities()
        {
            string c = Api.Unique("Country");
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Post, "api/Countries/addCountry", new { Name = c + "X", CountryCode = "XX" }, anonymous: true).Status);
            Api.Post("api/Countries/addCountry", new { Name = c + "A", CountryCode = "AA", CreatedOn = DateTime.Today });
            Api.Post("api/Countries/addCountry", new { Name = c + "B", CountryCode = "BB", CreatedOn = DateTime.Today });
            JToken countries = Api.Get("api/Countries/countriesList");
            int ca = (int)countries.Single(x => Text(x["Name"]) == c + "A")["id"], cb = (int)countries.Single(x => Text(x["Name"]) == c + "B")["id"];
            Api.Post("api/Countries/addCountry", new { id = cb, Name = c + "C", CountryCode = "CC", CreatedOn = DateTime.Today });
            Assert.Equal("CC", Text(Api.Get("api/Countries/getcountry?id=" + cb)["CountryCode"]));

            // states are stored upper-case; the country comes from CountryId or the nested Country
            string s = Api.Unique("state");
            Api.Post("api/Countries/addState", new { Name = s + "a", CountryId = ca });
            Api.Post("api/Countries/addState", new { Name = s + "b", Country = new { id = ca } });
            Api.Post("api/Countries/addState", new { Name = s + "c", CountryId = cb });
            JToken states = Api.Get("api/Countries/stateList?id=" + ca);
            Assert.Equal(new[] { s.ToUpper() + "A", s.ToUpper() + "B" }, states.Select(x => Text(x["Name"])).OrderBy(x => x));
            Assert.Equal(c + "A", Text(states[0]["Country"]["Name"]));
            int sa = (int)states.Single(x => Text(x["Name"]) == s.ToUpper() + "A")["Id"], sc = (int)Api.Get("api/Countries/statesList").Single(x => Text(x["Name"]) == s.ToUpper() + "C")["Id"];
            Assert.Equal(ca, (int)Api.Get("api/Countries/getstate?id=" + sa)["CountryId"]);

            string t = Api.Unique("city");
            Api.Post("api/Countries/addCity", new { CityName = t + "a", StateId = sa, CreatedOn = DateTime.Today });
            Api.Post("api/Countries/addCity", new { CityName = t + "c", StateId = sc, CreatedOn = DateTime.Today });
            JToken cities = Api.Get("api/Countries/cityList?id=" + ca);
            Assert.Equal(t.ToUpper() + "A", Text(cities.Single(x => Text(x["CityName"]).StartsWith(t.ToUpper()))["CityName"]));
            JToken cityC = Api.Get("api/Countries/citiesList").Single(x => Text(x["CityName"]) == t.ToUpper() + "C");
            Assert.Equal(c + "C", Text(cityC["State"]["Country"]["Name"]));
            Assert.Equal(sc, (int)Api.Get("api/Countries/getcity?id=" + cityC["CityId"])["StateId"]);
            Assert.Empty(Api.Get("api/Countries/cityList?id=0"));
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/Countries/addState", new StringContent("", System.Text.Encoding.UTF8, "application/json")).Status);
        }

        [Fact]
        public void J13_CurrencyTypes()
        {
            string code = Api.Unique("cur");
            var ti = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            string title = ti.ToTitleCase(code), titleB = ti.ToTitleCase(code + "b");
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/currencyType/saveCurrencyType", new { Code = code, Type = "Currency", update = 0 })));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/currencyType/saveCurrencyType", new { Code = code + "b", Type = "Currency", update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/currencyType/saveCurrencyType", new { Code = code, Type = "Currency", update = 0 })));
            JToken list = Api.Get("api/currencyType/getCurrencyType");
            JToken a = list.Single(x => Text(x["Code"]) == title), b = list.Single(x => Text(x["Code"]) == titleB);
            Assert.StartsWith("1-", Text(a["childCode"]));
            Assert.NotEqual(Text(a["childCode"]), Text(b["childCode"]));

            // b cannot take a's code; a renamed keeps its ledger account
            b["Code"] = title; b["update"] = -1;
            Assert.Equal("duplicate", Text(Api.Post("api/currencyType/saveCurrencyType", b)));
            a["Code"] = code + "z"; a["update"] = -1;
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/currencyType/saveCurrencyType", a)));

            // deleted and made again, the code finds its "<CODE> In Hand" account again
            Assert.Equal("Succfull", Text(Api.Get("api/currencyType/delete?id=" + b["CurrencyId"])));
            Assert.Equal("Invalid", Text(Api.Get("api/currencyType/delete?id=" + b["CurrencyId"])));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/currencyType/saveCurrencyType", new { Code = code + "b", Type = "Currency", update = 0 })));
            Assert.Equal(Text(b["childCode"]), Text(Api.Get("api/currencyType/getCurrencyType").Single(x => Text(x["Code"]) == titleB)["childCode"]));
        }

        [Fact]
        public void MasterRows_WithoutTheirDate_AreRefusedAndListsStayReadable()
        {
            // a full-row edit that leaves out CreatedOn cannot store year 1 in a datetime column
            string code = Api.Unique("dt");
            Api.Post("api/currencyType/saveCurrencyType", new { Code = code, Type = "Currency", update = 0 });
            JToken c = Api.Get("api/currencyType/getCurrencyType").Single(x => Text(x["Code"]) == System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(code));
            Assert.Equal("Invalid", Text(Api.Post("api/currencyType/saveCurrencyType", new { CurrencyId = (int)c["CurrencyId"], Code = code + "x", Type = "Currency", update = -1 })));
            Assert.Equal(Text(c["CreatedOn"]), Text(Api.Get("api/currencyType/getCurrencyType").Single(x => (int)x["CurrencyId"] == (int)c["CurrencyId"])["CreatedOn"]));

            string name = Api.Unique("NoDate");
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/Countries/addCountry", new { Name = name, CountryCode = "ND" }).Status);
            Assert.DoesNotContain(Api.Get("api/Countries/countriesList"), x => (string)x["Name"] == name);
        }

        [Fact]
        public void J14_Designs()
        {
            string n = Api.Unique("Design");
            Assert.Equal("design created successfully.", Text(Api.Post("api/design/add", new { name = n + "A", update = 0 })["message"]));
            Assert.Equal("design created successfully.", Text(Api.Post("api/design/add", new { name = n + "B", update = 0 })["message"]));
            Assert.Equal("duplicate", Text(Api.Post("api/design/add", new { name = n + "A", update = 0 })["message"]));
            JToken list = Api.Get("api/design");
            JToken b = list.First(x => Text(x["name"]).StartsWith(n));
            Assert.Equal(n + "B", Text(b["name"]));   // newest first
            Assert.Equal(1, (int)b["BranchId"]);

            b["name"] = n + "A"; b["update"] = -1;
            Assert.Equal("duplicate", Text(Api.Post("api/design/add", b)["message"]));
            b["name"] = n + "C";
            Assert.Equal("design updated successfully.", Text(Api.Post("api/design/add", b)["message"]));
            Assert.Equal(new[] { n + "C", n + "A" }, Api.Get("api/design").Where(x => Text(x["name"]).StartsWith(n)).Select(x => Text(x["name"])));
        }

        [Fact]
        public void J15_GoldAndMarketRates()
        {
            // a new rate with K24 but no S: the standard rate is today's, the other is "null"
            double k24 = 20000 + DateTime.Now.Millisecond;
            Assert.Equal("Succfull", Text(Api.Post("api/goldRate/saveGoldRate", new { GoldRateId = 0, K24 = k24, K22 = 18333, S = 0, KPladium = 5000, KPlatinum = 6000, PladiumTola = 58000, PlatinumTola = 70000, SilverGram = 2.5 })));
            JToken rate = Api.Get("api/goldRate/getGoldRate?type=StandardGoldRate");
            Assert.Equal(k24, (double)rate["K24"]);
            Assert.Equal(18333, (double)rate["K22"]);
            Assert.Equal("null", Text(Api.Get("api/goldRate/getGoldRate?type=S")));
            JToken metals = Api.Get("api/stocks/GetGoldRates");
            Assert.Equal(new[] { 5000.0, 6000, 58000, 70000, 2.5 }, new[] { "KPladium", "KPlatinum", "PladiumTola", "PlatinumTola", "SilverGram" }.Select(k => (double)metals[k]));

            // any other id overwrites the newest row
            Assert.Equal("Succfull", Text(Api.Post("api/goldRate/saveGoldRate", new { GoldRateId = 1, K24 = k24 + 1, S = 150, SilverGram = 3 })));
            rate = Api.Get("api/goldRate/getGoldRate?type=S");
            Assert.Equal((int)Api.Get("api/goldRate/getGoldRate?type=StandardGoldRate")["GoldRateId"], (int)rate["GoldRateId"]);
            Assert.Equal(150, (double)rate["S"]);
            Assert.Equal(0, (double)rate["K22"]);
            Assert.Equal(3, (double)Api.Get("api/stocks/GetGoldRates")["SilverGram"]);

            string tag = Api.Unique("#");
            Assert.Equal(tag, Text(Api.Post("api/shop/saveMarketRate", new { ShopName = tag, Createdon = DateTime.Today })["hashtag"]));
            Assert.Equal(tag, Text(Api.Get("api/shop/getMarketRate")["hashtag"]));
        }

        [Fact]
        public void J16_Items()
        {
            string n = Api.Unique("Item"), ab = Api.Unique("A");
            JToken a = Api.Post("api/items/saveItem", new { ItemName = n + "A", Abbreviation = ab, update = 0 })["data"];
            JToken b = Api.Post("api/items/saveItem", new { ItemName = n + "B", Abbreviation = ab + "B", update = 0 })["data"];
            Assert.Equal(1, (int)a["BranchId"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/items/saveItem", new { ItemName = n + "C", Abbreviation = ab, update = 0 }).Status);
            Assert.Equal(new[] { n + "A", n + "B" }, Api.Get("api/items/getAllItems").Select(x => Text(x["ItemName"])).Where(x => x.StartsWith(n)));
            var abbs = JArray.Parse(Text(Api.Get("getAbb", anonymous: true))).Select(x => (string)x).ToList();
            Assert.Contains(ab, abbs); Assert.Contains(ab + "B", abbs);

            // b cannot take a's abbreviation; keeping its own is fine
            b["update"] = -1; b["Abbreviation"] = ab;
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/items/saveItem", b).Status);
            b["Abbreviation"] = ab + "B"; b["ItemName"] = n + "D";
            Assert.Equal(n + "D", Text(Api.Post("api/items/saveItem", b)["data"]["ItemName"]));

            // by type: items with stock of that type only
            string type = Api.Unique("T");
            Assert.Equal(JTokenType.Null, Api.Get("api/items/getItemsByType?type=" + type).Type);
            TagStock(n + "A", type);
            Assert.Equal(new[] { ab }, Api.Get("api/items/getItemsByType?type=" + type).Select(x => Text(x["Abbreviation"])));

            Assert.Equal("Successful", Text(Api.Delete("api/items/delete?id=" + b["ItemId"])));
            Assert.DoesNotContain(Api.Get("api/items/getAllItems"), x => (int)x["ItemId"] == (int)b["ItemId"]);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Delete, "api/items/delete?id=" + b["ItemId"]).Status);
        }

        [Fact]
        public void J17_ExternalShopAbbreviations()
        {
            JToken r = Api.Get("getAbbJson", anonymous: true);
            Assert.Equal(new[] { "RG", "BG", "NK" }, r["Abbreviations"].Select(x => (string)x));
            Assert.Equal(new[] { "RG1001", "BG2001" }, r["TagNumbers"].Select(x => (string)x));
        }

        [Fact]
        public void J18_Karats()
        {
            string k = Api.Unique("K");
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/karatMaster/add", new { KaratCode = k, Description = "22 karat", StandredPurity = 91.667, update = 0 })));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/karatMaster/add", new { KaratCode = k + "B", Description = "21 karat", StandredPurity = 87.5, update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/karatMaster/add", new { KaratCode = k, update = 0 })));
            JToken list = Api.Get("api/GetKaratMasters");
            JToken a = list.Single(x => Text(x["KaratCode"]) == k), b = list.Single(x => Text(x["KaratCode"]) == k + "B");
            Assert.Equal(91.667m, (decimal)a["StandredPurity"]);

            b["KaratCode"] = k; b["update"] = -1;
            Assert.Equal("duplicate", Text(Api.Post("api/karatMaster/add", b)));
            b["KaratCode"] = k + "C"; b["StandredPurity"] = 87.6;
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/karatMaster/add", b)));
            Assert.Equal(87.6m, (decimal)Api.Get("api/GetKaratMasters").Single(x => Text(x["KaratCode"]) == k + "C")["StandredPurity"]);

            Assert.Equal("Succfull", Text(Api.Delete("api/karatMaster/delete?id=" + b["KaratMasterId"])));
            Assert.Equal("Invalid", Text(Api.Delete("api/karatMaster/delete?id=" + b["KaratMasterId"])));
            Assert.Equal(new[] { k }, Api.Get("api/GetKaratMasters").Select(x => Text(x["KaratCode"])).Where(x => x.StartsWith(k)));
        }

        [Fact]
        public void J19_StoneMasters()
        {
            string n = Api.Unique("St");
            // types
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/type", new { StoneTypeName = n + "T1", update = 0 })));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/type", new { StoneTypeName = n + "T2", update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/stones/type", new { StoneTypeName = n + "T1", update = 0 })));
            JToken types = Api.Get("api/stones/type");
            int t1 = (int)types.Single(x => Text(x["StoneTypeName"]) == n + "T1")["StoneTypeId"], t2 = (int)types.Single(x => Text(x["StoneTypeName"]) == n + "T2")["StoneTypeId"];
            Assert.Equal("duplicate", Text(Api.Post("api/stones/type", new { StoneTypeId = t2, StoneTypeName = n + "T1", update = -1 })));
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/stones/type", new { StoneTypeId = t2, StoneTypeName = n + "T3", update = -1 })));

            // names: unique per type; a name without its type fails
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/name", new { StoneName = n + "N", Rate = 120.5, StonesType = new { StoneTypeId = t1 }, update = 0 })));
            Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/name", new { StoneName = n + "N", Rate = 99, StonesType = new { StoneTypeId = t2 }, update = 0 })));
            Assert.Equal("duplicate", Text(Api.Post("api/stones/name", new { StoneName = n + "N", StonesType = new { StoneTypeId = t1 }, update = 0 })));
            Assert.Equal(HttpStatusCode.InternalServerError, Api.Send(HttpMethod.Post, "api/stones/name", new { StoneName = n + "X", update = 0 }).Status);
            JToken name1 = Api.Get("api/stones/getNameByType?id=" + t1).Single();
            Assert.Equal(120.5m, (decimal)name1["Rate"]);
            Assert.Equal(n + "T1", Text(name1["StonesType"]["StoneTypeName"]));
            int s1 = (int)name1["StoneId"], s2 = (int)Api.Get("api/stones/getNameByType?id=" + t2).Single()["StoneId"];

            // colours, cuts, clarities: two each, a duplicate refused
            int[] Two(string what, string field, string id)
            {
                Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/" + what, new JObject { [field] = n + "1", ["update"] = 0 })));
                Assert.Equal("SuccessfullSave", Text(Api.Post("api/stones/" + what, new JObject { [field] = n + "2", ["update"] = 0 })));
                Assert.Equal("duplicate", Text(Api.Post("api/stones/" + what, new JObject { [field] = n + "1", ["update"] = 0 })));
                JToken l = Api.Get("api/stones/" + what);
                return new[] { 1, 2 }.Select(i => (int)l.Single(x => Text(x[field]) == n + i)[id]).ToArray();
            }
            int[] colors = Two("color", "ColorName", "ColorId"), cuts = Two("cut", "CutName", "CutId"), clarities = Two("clearity", "ClearityName", "ClearityId");
            Assert.Equal("duplicate", Text(Api.Post("api/stones/color", new { ColorId = colors[1], ColorName = n + "1", update = -1 })));
            Assert.Equal("SuccessfullUpdate", Text(Api.Post("api/stones/cut", new { CutId = cuts[1], CutName = n + "3", update = -1 })));

            // a tag with stone 1 of each kind marks exactly those as used
            string item = Api.Unique("SItem");
            Api.Post("api/items/saveItem", new { ItemName = item, Abbreviation = Api.Unique("S"), update = 0 });
            TagStock(item, Api.Unique("T"), new
            {
                StonesType = new { StoneTypeId = t1, StoneTypeName = n + "T1" }, StonesName = new { StoneId = s1 }, StoneColor = new { ColorId = colors[0] },
                StoneCut = new { CutId = cuts[0] }, StoneClearity = new { ClearityId = clarities[0] }, StoneWeight = 0.5, Qty = 1
            });
            bool Used(string what, string id, int v) => (bool)Api.Get("api/stones/" + what).Single(x => (int)x[id] == v)["isItemUsed"];
            Assert.True(Used("name", "StoneId", s1)); Assert.False(Used("name", "StoneId", s2));
            Assert.True(Used("color", "ColorId", colors[0])); Assert.False(Used("color", "ColorId", colors[1]));
            Assert.True(Used("cut", "CutId", cuts[0])); Assert.False(Used("cut", "CutId", cuts[1]));
            Assert.True(Used("clearity", "ClearityId", clarities[0])); Assert.False(Used("clearity", "ClearityId", clarities[1]));

            // deletes; a second delete of the same id is "Invalid"
            foreach (var (what, id) in new[] { ("name", s2), ("color", colors[1]), ("cut", cuts[1]), ("clearity", clarities[1]), ("type", t2) })
            {
                Assert.Equal("Successfull", Text(Api.Delete($"api/stones/{what}?id={id}")));
                Assert.Equal("Invalid", Text(Api.Delete($"api/stones/{what}?id={id}")));
            }
            Assert.Empty(Api.Get("api/stones/getNameByType?id=" + t2));
            Assert.DoesNotContain(Api.Get("api/stones/type"), x => (int)x["StoneTypeId"] == t2);
        }

        [Fact]
        public void J20_SoftwareSettings()
        {
            // the flags stay as they are; a marker shows the new row is the current one
            var detail = JObject.Parse(Text(Api.Get("api/SoftwareSettings/getSetting")["data"]["settingDetail"]));
            detail["testMarker"] = Api.Unique("m");
            Assert.Equal("setting updated successfully", Text(Api.Post("api/SoftwareSettings/add", new { Value = new { detail = detail.ToString(Newtonsoft.Json.Formatting.None) } })["message"]));
            JToken now = Api.Get("api/SoftwareSettings/getSetting")["data"];
            Assert.Equal(detail.ToString(), JObject.Parse(Text(now["settingDetail"])).ToString());
            Assert.Equal(1, (int)now["BranchId"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/SoftwareSettings/add", new { Value = new { detail = "" } }).Status);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Post, "api/SoftwareSettings/add", new { detail = "{}" }).Status);
        }
    }
}
