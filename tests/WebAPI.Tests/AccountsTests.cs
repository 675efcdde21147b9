using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    public class AccountsTests
    {
        static readonly object Customer = new { AccountTypeId = 1, Name = "Customer", HeadCode = 1 };

        /// <summary>A new party through api/account/add (update &gt; 0 creates); returns the saved party.</summary>
        static JToken AddParty(string name, string mobile, object type) =>
            Api.Post("api/account/add", new { Name = name, MobileNo = mobile, Address = "Street 1", update = 1, AccountTypes = type })["data"];

        static JToken Search(string search) => Api.Get($"api/account/GetAllAccountMaster?page=1&pageSize=50&search={Uri.EscapeDataString(search)}")["data"];

        /// <summary>A new account type under head 4 (J07); returns its row.</summary>
        static JToken NewType(string name)
        {
            Assert.Equal("SuccessfullSave", (string)Api.Post("api/accountType/saveAccountType", new { Name = name, HeadCode = 4, update = 0 }));
            return Api.Get("api/accountType/getAccountType").Single(t => (string)t["Name"] == name);
        }

        static int Tail(JToken code) => int.Parse(((string)code).Split('-').Last());

        [Fact]
        public void J05_PartyAccounts()
        {
            string name = Api.Unique("Party");
            JToken a = AddParty(name + "A", Api.Unique("m"), Customer), b = AddParty(name + "B", Api.Unique("n"), Customer);
            Assert.Equal("Customer", (string)a["Type"]);
            Assert.True((bool)a["IsActive"]);
            Assert.StartsWith("1-002-", (string)a["ChildCode"]);
            Assert.Equal(Tail(a["ChildCode"]) + 1, Tail(b["ChildCode"]));
            Assert.True((bool)Api.Get("api/account/isUser?code=" + a["ChildCode"]));
            Assert.False((bool)Api.Get("api/account/isUser?code=9-999-" + name));
            Assert.Equal(new[] { name + "A", name + "B" }, Search(name).Select(p => (string)p["Name"]));

            // full update renames the ledger account too; quick edit changes the party only
            a["Name"] = name + "C"; a["update"] = 0;
            Assert.Equal(name + "C", (string)Api.Post("api/account/add", a)["data"]["Name"]);
            Api.Put("api/account/edit/" + b["AccountMasterId"], new { Name = name + "D", MobileNo = "0300", Address = "Street 9" });
            JToken d = Search(name).Single(p => (string)p["Name"] == name + "D");
            Assert.Equal("0300", (string)d["MobileNo"]); Assert.Equal("Street 9", (string)d["Address"]);
            JToken ledger = Api.Get("api/account/getAccountsByTypeName?name=Customer&type=list")["data"];
            Assert.Equal(name + "C", (string)ledger.Single(c => (string)c["ChildCode"] == (string)a["ChildCode"])["ChildName"]);
            Assert.Equal(name + "B", (string)ledger.Single(c => (string)c["ChildCode"] == (string)b["ChildCode"])["ChildName"]);

            // deactivate: gone from the list, its ledger account inactive; an unknown id is refused
            Api.Delete("api/account/delete?id=" + a["AccountMasterId"]);
            Assert.Equal(new[] { name + "D" }, Search(name).Select(p => (string)p["Name"]));
            Assert.False((bool)Api.Get("api/account/getAccountsByTypeName?name=Customer&type=list")["data"].Single(c => (string)c["ChildCode"] == (string)a["ChildCode"])["IsActive"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Delete, "api/account/delete?id=0").Status);
        }

        [Fact]
        public void PartyUpdate_RefusesUnknownAccountOrLedgerCode()
        {
            string name = Api.Unique("PartyU");
            JToken a = AddParty(name, "", Customer);
            a["update"] = 0; a["Name"] = name + "X";

            a["ChildCode"] = "9-999-99999";
            var r = Api.Send(HttpMethod.Post, "api/account/add", a);
            Assert.Equal(HttpStatusCode.BadRequest, r.Status); Assert.Contains("Child account does not exist", r.Body);

            a["AccountMasterId"] = 0;
            r = Api.Send(HttpMethod.Post, "api/account/add", a);
            Assert.Equal(HttpStatusCode.BadRequest, r.Status); Assert.Contains("Account not found", r.Body);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Put, "api/account/edit/0", new { Name = "x" }).Status);
            Assert.Equal(new[] { name }, Search(name).Select(p => (string)p["Name"]));
        }

        [Fact]
        public void SaleHelper_PartyAccounts_RefusesDuplicateMobile()
        {
            // POST api/Sale reaches SaleController.AccountSaving (update == 0 creates) and answers 204
            string name = Api.Unique("PartyS"), mobile = Api.Unique("7");
            Assert.Equal(HttpStatusCode.NoContent, Api.Send(HttpMethod.Post, "api/Sale", new { Name = name + "A", MobileNo = mobile, update = 0, AccountTypes = Customer }).Status);
            Api.Send(HttpMethod.Post, "api/Sale", new { Name = name + "B", MobileNo = mobile, update = 0, AccountTypes = Customer });
            JToken a = Search(name).Single();
            Assert.Equal(name + "A", (string)a["Name"]);
            Assert.True((bool)Api.Get("api/account/isUser?code=" + a["ChildCode"]));

            // updating with its own mobile is no duplicate; the ledger account is renamed with it
            a["Name"] = name + "C"; a["update"] = 1;
            Api.Send(HttpMethod.Post, "api/Sale", a);
            Assert.Equal(name + "C", (string)Search(name).Single()["Name"]);
            Assert.Equal(name + "C", (string)Api.Get("api/account/getAccountsByTypeName?name=Customer&type=list")["data"].Single(c => (string)c["ChildCode"] == (string)a["ChildCode"])["ChildName"]);
        }

        [Fact]
        public void J06_ChartOfAccounts()
        {
            Assert.Contains("Assets", Api.Get("api/accounts/main-heads").Select(h => (string)h["MainHeadName"]));
            string sub = Api.Unique("Sub");
            Assert.Equal("Sub Head Added", (string)Api.Post("api/accounts/add-sub-heads", new { SubHeadName = sub, MainHeadAccountsId = 2 }));
            Assert.Equal(2, (int)Api.Get("api/accounts/get-sub-heads").Single(s => (string)s["SubHeadName"] == sub)["MainHeadAccountsId"]);

            int code = 100000 + (int)(DateTime.Now.Ticks / 10000 % 900000000);
            Assert.Equal("Head Account Added", (string)Api.Post("api/accounts/add-head-accounts", new { HeadCode = code, HeadName = "Head" + code }));
            Assert.Equal("Head" + code, (string)Api.Get("api/accountType/getHeadList").Single(h => (int)h["HeadCode"] == code)["HeadName"]);

            // parents of head 1 leave out 'Current Asset'; a head without parents has none
            var parents = Api.Get("api/accountType/getParents?headCode=1")["data"].Select(p => (string)p["ParentName"]).ToList();
            Assert.Contains("Customer", parents); Assert.DoesNotContain("Current Asset", parents);
            Assert.Empty(Api.Get("api/accountType/getParents?headCode=" + code)["data"]);
        }

        [Fact]
        public void J07_AccountTypes()
        {
            string name = Api.Unique("Type");
            JToken t = NewType(name);
            Assert.Equal("duplicate", (string)Api.Post("api/accountType/saveAccountType", new { Name = name, HeadCode = 4, update = 0 }));
            JToken parent = Api.Get("api/accountType/getParents?headCode=4")["data"].Single(p => (string)p["ParentName"] == name);
            Assert.StartsWith("4-", (string)parent["ParentCode"]);
            Assert.Equal("Revenue", (string)Api.Get("api/accountType/getAccountByType").Single(x => (int)x["AccountType"]["AccountTypeId"] == (int)t["AccountTypeId"])["HeadAccount"]["HeadName"]);

            // update (update = -1): keeping its own name is allowed, another type's name is not
            t["update"] = -1; t["Name"] = name + "X";
            Assert.Equal("SuccessfullUpdate", (string)Api.Post("api/accountType/saveAccountType", t));
            Assert.Equal("SuccessfullUpdate", (string)Api.Post("api/accountType/saveAccountType", t));
            t["Name"] = "Customer";
            Assert.Equal("duplicate", (string)Api.Post("api/accountType/saveAccountType", t));
            Assert.Equal(name + "X", (string)Api.Get("api/accountType/getAccountType").Single(x => (int)x["AccountTypeId"] == (int)t["AccountTypeId"])["Name"]);

            Assert.Equal("Successful", (string)Api.Delete("api/accountType/delete?id=" + t["AccountTypeId"]));
            Assert.DoesNotContain(Api.Get("api/accountType/getAccountType"), x => (int)x["AccountTypeId"] == (int)t["AccountTypeId"]);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Delete, "api/accountType/delete?id=" + t["AccountTypeId"]).Status);
        }

        [Fact]
        public void J08_LedgerAccounts()
        {
            // a new type, so its count and list hold only this test's parties; names sort first in api/voucher/getChlidAccount
            string type = Api.Unique("LType"), name = "0000" + (999999999999999999L - DateTime.Now.Ticks).ToString("D18");
            JToken t = NewType(type);
            string parentCode = (string)Api.Get("api/accountType/getParents?headCode=4")["data"].Single(p => (string)p["ParentName"] == type)["ParentCode"];
            JToken a = AddParty(name + "A", "", t), b = AddParty(name + "B", "", t);
            Assert.Equal(new[] { parentCode + "-00001", parentCode + "-00002" }, new[] { (string)a["ChildCode"], (string)b["ChildCode"] });
            Assert.Equal(2, (int)Api.Get($"api/account/getAccountsByTypeName?name={type}&type=count")["data"]);

            // the count takes active parties only, the list every ledger account of the type
            Api.Delete("api/account/delete?id=" + a["AccountMasterId"]);
            Assert.Equal(1, (int)Api.Get($"api/account/getAccountsByTypeName?name={type}&type=count")["data"]);
            Assert.Equal(new[] { name + "A", name + "B" }, Api.Get($"api/account/getAccountsByTypeName?name={type}&type=list")["data"].Select(c => (string)c["ChildName"]));
            Assert.Equal("account not found", (string)Api.Get($"api/account/getAccountsByTypeName?name={type}X&type=count")["message"]);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Send(HttpMethod.Get, "api/account/getAccountsByTypeName?name=&type=count").Status);

            // first 100 ledger accounts by name, each with its active party (an empty one when inactive)
            JToken childs = Api.Get("api/voucher/getChlidAccount?val=0");
            Assert.Equal(new[] { name + "A", name + "B" }, childs.Take(2).Select(c => (string)c["ChildName"]));
            Assert.Equal(0, (int)childs[0]["AccountMasters"]["AccountMasterId"]);
            Assert.Equal((int)b["AccountMasterId"], (int)childs[1]["AccountMasters"]["AccountMasterId"]);
        }

        [Fact]
        public void J09_ForeignCustomers()
        {
            // No job writes CartonieTable (another front end does): one customer is written with the rows it joins.
            string code = Api.Unique("CT");
            UsersAndMailTests.Scalar(@"DECLARE @cur int, @cty int, @veh int
INSERT INTO Currencies (CurrencyName) VALUES ('Omani Rial') SET @cur = SCOPE_IDENTITY()
INSERT INTO Country (CountryName) VALUES ('Oman') SET @cty = SCOPE_IDENTITY()
INSERT INTO VehicleCompanyDetail (company, model, VehiclePlate, CapacityType) VALUES ('Isuzu', 'NPR', @p0, '3 t') SET @veh = SCOPE_IDENTITY()
INSERT INTO Driver (driver_code, Name, Branch_id) VALUES (@p0, 'Salim', 1)
INSERT INTO ExtraSalaryDetails (ChildCode, FixedSalary, Klometers, Comission) VALUES (@p0, 300, 1200, 5)
INSERT INTO CartonieTable (Account_ParentCode, Account_ParentName, Account_ChildCode, Account_ChildName, Currency_Id, Currency_Code, Country_Id, Reg_date, Phone, Cell, Email, Address, Driver_code, VehicleCompanyDetail_id, Branch_id)
VALUES ('1-002', 'Customers', @p0, 'Cartonie', @cur, 'OMR', @cty, '2026-03-05', '24', '99', 'c@example.test', 'Muscat', @p0, @veh, 1)", code);
            JToken c = Api.Get("api/dashboard/GetCustomers?val=0&search=" + code)["list"].Single();
            Assert.Equal(new[] { code, "Cartonie", "OMR", "05-03-2026", "Salim", "Oman", "Omani Rial" },
                new[] { "Account_Code", "Account_Name", "Currency_Code", "Reg_date", "driverName", "country", "currency" }.Select(k => (string)c[k]));
            Assert.Equal(new[] { 300m, 1200m, 5m }, new[] { "CFixedSalary", "CKlometers", "CCommission" }.Select(k => (decimal)c["Curreny"][k]));
            Assert.Equal(new[] { "Isuzu", "NPR", code, "3 t" }, new[] { "Company", "VehicleModel", "VehilclePlate", "VehicleCapacity" }.Select(k => (string)c["vehicle"][k]));
        }
    }
}
