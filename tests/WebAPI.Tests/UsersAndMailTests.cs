using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using BusinesEntities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAPI.Tests
{
    /// <summary>
    /// Roles (J02), verification mails (J03), UsersControl/BackUpControl (J04, no caller in the
    /// program: called here as a caller would), shop mails (J47) and the online order (J48).
    /// Mail goes to the SMTP stand-in (stubs/Smtp), which writes each message to .run/mail.
    /// </summary>
    public class UsersAndMailTests
    {
        static readonly string MailDir = Environment.GetEnvironmentVariable("BACKEND_MAIL")
            ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", ".run", "mail"));

        /// <summary>The newest message in the mail folder containing needle (quoted-printable undone), or null.</summary>
        static string Mail(string needle)
        {
            foreach (var file in Directory.GetFiles(MailDir, "*.eml").OrderByDescending(f => f))
            {
                string text = File.ReadAllText(file);
                if (text.Contains("quoted-printable"))
                    text = Regex.Replace(text.Replace("=\r\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
                if (text.Contains(needle)) return text;
            }
            return null;
        }

        internal static int Scalar(string sql, params object[] values)
        {
            using (var cn = new SqlConnection(DAL.DALHelper.ConnectionString))
            using (var cmd = new SqlCommand(sql, cn))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void J02_Roles()
        {
            var roles = Api.Get("api/role/getAllRoles").Select(r => (string)r["Name"]).ToList();
            Assert.Contains("Admin", roles);
            Assert.Contains("SalesMan", roles);
            Assert.All(Api.Get("api/role/UserRoleRoutingList?name=Admin"), m => Assert.Equal("Admin", (string)m["User_Roll"]));
            Assert.NotEmpty(Api.Get("api/role/UserRoleRoutingList?name=Admin"));
            var edit = Api.Get("api/role/RoleEdit?name=Admin");
            Assert.Contains(edit, p => (string)p["Route"] == "/sale" && (string)p["Permission"] == "Full");
            // RolePermission gives the same role's routes without the permissions
            Assert.Equal(edit.Select(p => (string)p["Route"]), Api.Get("api/role/RolePermission?name=Admin").Select(r => (string)r));
            Assert.Equal(new[] { "/sale" }, Api.Get("api/role/RolePermission?name=SalesMan").Select(r => (string)r));
            Assert.Empty(Api.Get("api/role/RoleEdit?name=NoSuchRole"));
        }

        [Fact]
        public void Roles_NeedLoginAndRoleName()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Send(HttpMethod.Get, "api/role/getAllRoles", anonymous: true).Status);
            Assert.Equal(HttpStatusCode.NotFound, Api.Send(HttpMethod.Get, "api/role/RoleEdit").Status);
        }

        [Fact]
        public void J03_VerificationEmails()
        {
            string s1 = Api.Unique("Verify A"), s2 = Api.Unique("Verify B");
            Assert.Equal("Email sent successfully", (string)Api.Post("api/account/SendVerificationEmail",
                new { ToEmail = "jane@example.test", ToName = "Jane", Subject = s1, Body = "<p>code 4711</p>" }, anonymous: true)["Message"]);
            Assert.Equal("Email sent successfully", (string)Api.Post("api/Auth/VerificationEmail",
                new { ToEmail = "bob@example.test", ToName = "Bob", Subject = s2, Body = "<p>code 0815</p>" }, anonymous: true)["Message"]);

            string m1 = Mail("Subject: " + s1), m2 = Mail("Subject: " + s2);
            Assert.Contains("To: \"Jane\" <jane@example.test>", m1);
            Assert.Contains("From: \"ObvilorTech\" <noreply@localhost>", m1);
            Assert.Contains("X-Receiver: archive@mailer.example", m1);   // the archive Bcc
            Assert.Contains("<p>code 4711</p>", m1);
            Assert.Contains("To: \"Bob\" <bob@example.test>", m2);
            Assert.Contains("From: \"ZenvaTo\" <noreply@localhost>", m2);
            Assert.DoesNotContain("archive@mailer.example", m2);
            Assert.Contains("<p>code 0815</p>", m2);

            // no recipient: an error answer and no message
            string s3 = Api.Unique("Verify C");
            var r = Api.Send(HttpMethod.Post, "api/account/SendVerificationEmail", new { ToEmail = "", ToName = "X", Subject = s3, Body = "x" }, anonymous: true);
            Assert.Equal(HttpStatusCode.InternalServerError, r.Status);
            Assert.Contains("Unexpected error occurred.", r.Body);
            Assert.Null(Mail("Subject: " + s3));
        }

        [Fact]
        public void J04_UsersControlAndBackUps()
        {
            var users = new UsersControl();
            string email = Api.Unique("emp") + "@example.test", manager = "Mgr " + email;
            int managerId = Scalar("INSERT INTO Managers (Name) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS int)", manager);
            int c1 = Scalar("INSERT INTO WorkCenters (ManagerId, Name) VALUES (@p0, 'North'); SELECT CAST(SCOPE_IDENTITY() AS int)", managerId);
            int c2 = Scalar("INSERT INTO WorkCenters (ManagerId, Name) VALUES (@p0, 'South'); SELECT CAST(SCOPE_IDENTITY() AS int)", managerId);
            Assert.Equal(c1 + "," + c2 + ",", users.getManagerCenter(managerId));

            Assert.Equal("Success", users.AddUsers(new User { ManagerId = managerId, Email = email, Password = "First#1", Active = 1, Role = 7 }));
            User u = users.LogIn(email, "First#1");
            Assert.Equal(email, u.Email);
            Assert.Equal(7, u.Role);
            Assert.Equal(manager, users.getUserById(u.Id.ToString()).ManagerInf.Name);
            Assert.Contains(users.getUsersByRole("7"), x => x.Id == u.Id && x.ManagerId == managerId);
            Assert.Equal(u.Id, users.getUserPerson("7", managerId.ToString()).Id);

            Assert.Equal("Success", users.changePassword(new PasswordChange { Id = u.Id, Password = "Second#2" }));
            Assert.NotNull(users.LogIn(email, "Second#2"));
            Assert.Null(users.LogIn(email, "First#1"));
            string changed = Mail("X-Receiver: " + email);
            Assert.Contains("Subject: Password changed", changed);
            Assert.DoesNotContain("$2", changed);   // no BCrypt hash in the mail

            // back-up requests: two products of a role no other test uses
            var backups = new BackUpControl();
            int role = (int)(DateTime.Now.Ticks / 10000 % 1000000000) + 1;
            DateTime from = DateTime.Now.AddMinutes(-1);
            int before = backups.backupCount(0, from, DateTime.Now.AddMinutes(1));
            var requests = new[] { "Chain", "Bangle" }.Select(n => Scalar(
                "INSERT INTO Products (Name, City, State, BrandName, Visib) VALUES (@p0, 'Lahore', 'Punjab', 'Brand', 1); " +
                "INSERT INTO ProductBackups (ProdId, Status, Role) VALUES (CAST(SCOPE_IDENTITY() AS int), 0, @p1); SELECT CAST(SCOPE_IDENTITY() AS int)", n + role, role)).ToList();
            Assert.Equal(new[] { "Bangle" + role, "Chain" + role }, backups.GetBackUpListing(100, role, 0).Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(before + 2, backups.backupCount(0, from, DateTime.Now.AddMinutes(1)));
        }

        [Fact]
        public void UsersControl_AndBackUps_UpdatesAndDeletes()
        {
            var users = new UsersControl();
            string email = Api.Unique("emp") + "@example.test";
            users.AddUsers(new User { Email = email, Password = "Pw#1", Active = 1, Role = 8 });
            User u = users.LogIn(email, "Pw#1");
            Assert.Null(u.ManagerId);
            Assert.Equal(0, users.getUserById(u.Id.ToString()).ManagerInf.Id);   // no manager: an empty one
            // the same id updates the row: an inactive user cannot log in
            Assert.Equal("Success", users.AddUsers(new User { Id = u.Id, Email = email, Password = "Pw#1", Active = 0, Role = 8 }));
            Assert.Null(users.LogIn(email, "Pw#1"));
            Assert.Null(users.LogIn("nobody-" + email, "Pw#1"));
            Assert.Null(users.getManagerCenter(-1));

            var backups = new BackUpControl();
            int role = (int)(DateTime.Now.Ticks / 10000 % 1000000000) + 2;
            int req = Scalar("INSERT INTO Products (Name, City, State, BrandName) VALUES (@p0, 'Karachi', 'Sindh', 'Brand'); " +
                "INSERT INTO ProductBackups (ProdId, Status, Role) VALUES (CAST(SCOPE_IDENTITY() AS int), 0, @p1); SELECT CAST(SCOPE_IDENTITY() AS int)", "Ring" + role, role);
            Assert.Null(backups.GetBackUpListing(100, role, 0).Single().Visib);
            Assert.Equal("Success", backups.UpdateBackupStat(req, 2));   // moves it from the 0 list to the 2 list
            Assert.Null(backups.GetBackUpListing(100, role, 0));
            Assert.Equal(2, backups.GetBackUpListing(100, role, 2).Single().Status);
            Assert.Equal("Success", backups.DeleteProductBackUp(req));
            Assert.Null(backups.GetBackUpListing(100, role, 2));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Products WHERE Name = @p0", "Ring" + role));
        }

        [Fact]
        public void J47_ShopEmails()
        {
            string reason = Api.Unique("Ring inquiry");
            var inquiry = Api.Post("api/mail/inquiryMail", new { UserData = new { title = "Mr", fullName = "Ali Khan", email = "ali@example.test", phone = "0300 1234567", reason, message = "22K <rings>?", date = "2026-01-05" } }, anonymous: true);
            Assert.Equal("OK", (string)inquiry["message"]);
            string m = Mail("Subject: " + reason);
            Assert.Contains("X-Receiver: inquiry-desk@jewelry-shop.example", m);
            Assert.Contains("<b> Name :</b> Ali Khan", m);
            Assert.Contains("<b> Message : </b>22K &lt;rings&gt;?", m);   // values are HTML-encoded

            string name = Api.Unique("Noor");
            var form = new MultipartFormDataContent();
            foreach (var f in new Dictionary<string, string> { ["title"] = "Bangle size", ["fullName"] = name, ["email"] = "noor@example.test", ["phone"] = "555", ["WristMeasurement"] = "16cm", ["RingMeasurement"] = "7" })
                form.Add(new StringContent(f.Value), f.Key);
            form.Add(new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 }), "wristImage", "w.png");
            form.Add(new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 4, 5, 6 }), "ringImage", "r.jpg");
            var sent = Api.Json(Api.Send(HttpMethod.Post, "api/mail/submitform", form, anonymous: true));
            Assert.True((bool)sent["status"]);
            Assert.Equal(name, (string)sent["username"]);
            m = Mail("<b> Name :</b> " + name);
            Assert.Contains("X-Receiver: contact@jewelry-shop.example", m);
            Assert.Contains("<b> WristMeasurement : </b>16cm", m);
            Assert.DoesNotContain("HandMeasurement", m);
            Assert.Contains("filename=wristImage.jpg", m);
            Assert.Contains("filename=ringImage.jpg", m);
            Assert.Contains("/9j/4AQFBg==", m);   // the ring image's bytes

            // the form must be multipart
            var r = Api.Send(HttpMethod.Post, "api/mail/submitform", new { fullName = "x" }, anonymous: true);
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
        }

        [Fact]
        public void ShopInquiry_NullFieldIsLeftOut()
        {
            string reason = Api.Unique("Necklace");
            Api.Post("api/mail/inquiryMail", new { UserData = new { title = "Ms", fullName = "Sara", email = "s@example.test", phone = (string)null, reason, message = "Hi", date = "2026-01-06" } }, anonymous: true);
            string m = Mail("Subject: " + reason);
            Assert.Contains("<b> Name :</b> Sara", m);
            Assert.DoesNotContain("Mobile No", m);
        }

        /// <summary>An item and two available tags of it, made through the item and stock jobs.</summary>
        static (string Item, string[] Tags) NewStock()
        {
            string item = Api.Unique("EsRing"), abb = "E" + Api.Unique("").Substring(2);   // tag numbers hold 15 characters
            Api.Post("api/items/saveItem", new { ItemName = item, Abbreviation = abb, update = 0 });
            var tags = new[] { abb + "-1", abb + "-2" };
            Api.Post("api/stocks/add", new
            {
                update = 0,
                StockList = tags.Select((t, i) => new
                {
                    TagNo = t, Item = new { ItemName = item }, StockDate = "2026-01-05", NetWeight = 2.5m + i, PureWeight = 2.3m + i, Qty = 1,
                    ItemPrice = 12345m + i * 10000, TotalMaking = 500m, Status = "Available", ItemType = "Gold", ItemFor = "Sale",
                    StoneDetails = new object[0], Images = new object[0]
                })
            });
            return (item, tags);
        }

        static object Order(string phone, string email, string[] tags, string item) => new
        {
            UserData = new[] { new { FirstName = "Guest", LastName = "Buyer", PhoneNo = phone, Email = email, Address = "House 1", Address2 = "Block 2", City = "Lahore" } },
            Stock = tags.Select((t, i) => new { TagNo = t, ItemName = item, Qty = 1, NetWeight = 2.5m + i, PureWeight = 2.3m + i, ItemPrice = 12345m + i * 10000, TotalMaking = 500m, ItemType = "Gold" }),
            NetPrice = 35190m,
            DeliveryData = new { Name = "Guest Buyer", Address = "House 1" }
        };

        [Fact]
        public void J48_OnlineOrder()
        {
            var (item, tags) = NewStock();
            string phone = Api.Unique("03"), email = Api.Unique("guest") + "@example.test";
            var placed = Api.Post("api/sale/e-Sales", Order(phone, email, tags, item), anonymous: true);
            Assert.Equal("Success", (string)placed["message"]);
            int saleNo = (int)placed["data"];

            using (var cn = new SqlConnection(DAL.DALHelper.ConnectionString))
            {
                cn.Open();
                List<object[]> Rows(string sql, object p0 = null)
                {
                    using (var cmd = new SqlCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@p0", p0 ?? DBNull.Value); cmd.Parameters.AddWithValue("@t1", tags[0]); cmd.Parameters.AddWithValue("@t2", tags[1]);
                        cmd.Parameters.AddWithValue("@phone", phone); cmd.Parameters.AddWithValue("@no", saleNo);
                        using (var r = cmd.ExecuteReader())
                        {
                            var list = new List<object[]>();
                            while (r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); list.Add(v); }
                            return list;
                        }
                    }
                }
                Assert.All(Rows("SELECT Status FROM Stocks WHERE TagNo IN (@t1, @t2)"), r => Assert.Equal("SoldOut", r[0]));
                // the new customer, and the pending sale on its ledger account under the shop user
                var customer = Rows("SELECT AccountMasterId, ChildCode FROM AccountMasters WHERE MobileNo = @phone").Single();
                var sale = Rows("SELECT S.SalesNo, S.Status, S.AccountNo, S.AccountMasterId, S.TotalPrice, S.TotalQty FROM Sales S JOIN [User] U ON U.Id = S.UserId " +
                    "WHERE S.SaleNo = @no AND U.UserName = 'shopuser01' AND S.AccountNo IN (SELECT ChildCode FROM AccountMasters WHERE MobileNo = @phone)").Single();
                Assert.Equal(new object[] { "Pending", customer[1], customer[0], 35190m, 2m }, sale.Skip(1));
                // lines: price rounded down to the thousand plus making
                var lines = Rows("SELECT TagNo, TotalPrice, SaleType FROM SalesDetails WHERE SalesNo = @p0 ORDER BY TagNo", sale[0]);
                Assert.Equal(new[] { tags[0] + " 12500.000 e-Sale", tags[1] + " 22500.000 e-Sale" }, lines.Select(l => string.Join(" ", l)));
                // vouchers e-SAV: the sale (In Hand Cr, customer Dr) and the cash received (In Hand Dr, customer Cr)
                var vouchers = Rows("SELECT AccountCode, Dr, Cr FROM Vouchers WHERE TransactionId = @no AND VoucheNo LIKE 'e-SAV%' AND AccountCode = @p0", customer[1]);
                Assert.Equal(2, vouchers.Count);
                Assert.Equal(35190m, vouchers.Sum(v => (decimal)v[1]));
                Assert.Equal(35190m, vouchers.Sum(v => (decimal)v[2]));
            }

            string m = Mail("X-Receiver: " + email);
            Assert.Contains("Subject: Order Booking", m);
            Assert.Contains("X-Receiver: owner@localhost", m);   // Bcc to the owner
            Assert.Contains("order <strong>#" + saleNo + "</strong>", m);
            Assert.Contains(tags[0], m);
            Assert.Contains(tags[1], m);
            Assert.Contains(phone, m);
        }

        [Fact]
        public void OnlineOrder_ReturningCustomerAndUnknownTag()
        {
            var (item, tags) = NewStock();
            string phone = Api.Unique("03"), first = Api.Unique("first") + "@example.test", again = Api.Unique("again") + "@example.test";
            Api.Post("api/sale/e-Sales", Order(phone, first, tags.Take(1).ToArray(), item), anonymous: true);
            // the same phone finds the same customer; an unknown tag gives no line
            int saleNo = (int)Api.Post("api/sale/e-Sales", Order(phone, again, new[] { tags[1], "NO-SUCH-TAG" }, item), anonymous: true)["data"];
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM AccountMasters WHERE MobileNo = @p0", phone));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM SalesDetails D JOIN Sales S ON S.SalesNo = D.SalesNo WHERE S.SaleNo = @p0 AND S.AccountNo = " +
                "(SELECT ChildCode FROM AccountMasters WHERE MobileNo = @p1)", saleNo, phone));
            string m = Mail("X-Receiver: " + again);
            Assert.Contains(tags[1], m);
            Assert.DoesNotContain("NO-SUCH-TAG", m);
        }
    }
}
