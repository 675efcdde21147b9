/*
 * Serves anonymous, read-only catalogue endpoints for available stock, plus one authorized
 * endpoint that scrapes a gold price from a web page. Three raw-SQL endpoints read stock rows and
 * handle each row the same way. They open further connections to look up the item name and the
 * newest rate for the row's purity. They price the piece as gross weight times that rate and call
 * GetItemImages for up to three image names. The Entity Framework endpoints use the shared db
 * context instead and attach every image row. Catalogue endpoints turn any failure into a 500 with
 * a generic message, while GetGoldRate and GetItemImages turn errors into 0.0 or null.
 */
using BCrypt.Net;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using System.Web.Http;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class TalvarelEcomController : ApiController
    {

        /// <summary>
        /// Context used by EcomStock and GetItemsEcom. Web API builds a controller per request, so
        /// this context lives for one request.
        /// </summary>
        public ApplicationDbContext db = new ApplicationDbContext();
        private List<Voucher> voucherLst = new List<Voucher>();
        private List<CurrencyDetail> currencyDetails = new List<CurrencyDetail>();

        /// <summary>
        /// Looks up one available stock row by tag number and returns a single priced object built
        /// from it. If no row matches, it falls through and returns an empty JSON array instead of
        /// an object.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/EcomStockItemBELBENIX")]
        [HttpGet]
        public HttpResponseMessage EcomStockItem(string tagNo = null)
        {

            try
            {

                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                List<dynamic> itemData = new List<dynamic>();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand("SELECT TOP 1 TagNo, Purity, GrossWeight,itemid FROM Stocks WHERE Status = 'Available' and tagno = @tagNo", connection))
                    {
                        // A null tagNo is sent as DBNull, and tagno = NULL is never true in SQL,
                        // so no row is read and the empty-array branch runs.
                        command.Parameters.AddWithValue("@tagNo", (object)tagNo ?? DBNull.Value);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // With TOP 1 the loop runs at most once, and that pass either returns
                            // or throws.
                            while (reader.Read())
                            {
                                var Purity = reader["Purity"].ToString();
                                decimal parsedValueGrossWeight = Convert.ToDecimal(reader["GrossWeight"]);
                                int itemid = Convert.ToInt32(reader["itemid"]);

                                // A separate connection is needed because the outer SqlDataReader
                                // still occupies the first one. SqlClient refuses a second command
                                // on a connection with an open reader unless MARS is enabled.
                                using (SqlConnection connection1 = new SqlConnection(connectionString))
                                {
                                    connection1.Open();

                                    using (SqlCommand command1 = new SqlCommand($"select itemname from items where itemid = {itemid}", connection1))
                                    {

                                        object itemNameResult = command1.ExecuteScalar();

                                        var itemName = itemNameResult.ToString();
                                        if (itemName != null)
                                        {
                                            itemName = itemNameResult.ToString();
                                        }
                                        else
                                        {
                                            throw new Exception("Gold rate not found for the given purity.");
                                        }

                                        using (SqlConnection connection2 = new SqlConnection(connectionString))
                                        {
                                            connection2.Open();

                                            // The rate column is picked by purity: a Purity of 22
                                            // selects column K22 from the goldrates row with the
                                            // latest ratedate. The self-comparison drops rows
                                            // where that column is NULL, since NULL = NULL is not
                                            // true in SQL. The newest non-NULL rate is therefore
                                            // used, and ExecuteScalar returns null only when no
                                            // row qualifies.
                                            using (SqlCommand command2 = new SqlCommand($"SELECT top 1 K{Purity} FROM goldrates WHERE K{Purity} = K{Purity} order by ratedate desc", connection2))
                                            {
                                                object result = command2.ExecuteScalar();
                                                decimal parsedValue = 0;
                                                if (result != null)
                                                {
                                                    parsedValue = Convert.ToDecimal(result);
                                                }
                                                else
                                                {
                                                    throw new Exception("Gold rate not found for the given purity.");
                                                }
                                                var subItems = new List<string>();
                                                // totalmaking is weight times rate, so a GrossWeight
                                                // of 10.5 at a rate of 25 gives 262.5. itemid and
                                                // TagNo are read again from the outer reader, which
                                                // is still positioned on the current row.
                                                var item = new
                                                {
                                                    itemid = Convert.ToInt32(reader["itemid"]),
                                                    ItemName = itemName,
                                                    tagno = reader["TagNo"].ToString(),
                                                    karat = Purity,
                                                    totalWeight = parsedValueGrossWeight,
                                                    totalmaking = parsedValueGrossWeight * parsedValue,
                                                    images = GetItemImages("SELECT ImageName FROM Images WHERE TagNo = @TagNo", reader["TagNo"].ToString())
                                                };
                                                // Returns from inside the nested usings, so every
                                                // connection and the reader are disposed before the
                                                // response leaves.
                                                return Request.CreateResponse(HttpStatusCode.OK, item);
                                            }
                                        }

                                    }
                                }

                            }
                        }
                    }

                    // Reached only when no stock row matched; itemData is never filled in this
                    // method, so the body is [].
                    return Request.CreateResponse(HttpStatusCode.OK, itemData);
                }


            }
            catch (Exception ex)
            {
                // Any exception, including a missing rate or a failed lookup, ends here; the
                // caller sees only the generic message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Lists each distinct combination of item id, item name and stock item type found in
        /// Stocks; the GROUP BY acts as a DISTINCT. The inner join drops items with no stock rows.
        /// Status is not filtered, so stock of any status contributes.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/EcomStockItemByTypeBELBENIX")]
        [HttpGet]
        public HttpResponseMessage EcomStockItemByType()
        {

            try
            {

                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                List<dynamic> itemData = new List<dynamic>();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand("select it.itemid,it.itemname,st.itemtype from Stocks st inner join items it on it.itemid = st.itemid group by it.itemid, it.itemname , st.itemtype", connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var data = new
                            {
                                itemid = Convert.ToInt32(reader["itemid"].ToString()),
                                itemname = reader["itemname"].ToString(),
                                itemtype = reader["itemtype"].ToString()
                            };
                            itemData.Add(data);
                        }
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, itemData);
                }


            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// ItemName is parsed as an integer item id. Convert.ToInt32 turns a null string into 0 and
        /// throws on non-numeric text, which ends in the 500 response. Up to nine available stock
        /// rows for that id are priced and given images as in EcomStockItem, and all are returned
        /// as one list.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/RelatedEcomItemsBELBENIX")]
        [HttpGet]
        public HttpResponseMessage RelatedEcomItems(string ItemName = null)
        {

            try
            {

                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                List<dynamic> itemData = new List<dynamic>();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    int itemid = 0;
                    itemid = Convert.ToInt32(ItemName);


                    // With TOP 9 and no ORDER BY, which nine rows come back is left to SQL Server.
                    using (SqlCommand command = new SqlCommand($"SELECT TOP 9 TagNo, Purity, GrossWeight,itemid FROM Stocks WHERE Status = 'Available' and itemid = {itemid} ", connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var Purity = reader["Purity"].ToString();
                            // Convert.ToDecimal throws on a NULL GrossWeight (DBNull), and that
                            // exception aborts the whole response with a 500.
                            decimal parsedValueGrossWeight = Convert.ToDecimal(reader["GrossWeight"]);
                            int itemid1 = Convert.ToInt32(reader["itemid"]);

                            using (SqlConnection connection1 = new SqlConnection(connectionString))
                            {
                                connection1.Open();

                                using (SqlCommand command1 = new SqlCommand($"select itemname from items where itemid = {itemid1}", connection1))
                                {

                                    object itemNameResult = command1.ExecuteScalar();

                                    var itemName = itemNameResult.ToString();
                                    if (itemName != null)
                                    {
                                        itemName = itemNameResult.ToString();
                                    }
                                    else
                                    {
                                        throw new Exception("Gold rate not found for the given purity.");
                                    }
                                    using (SqlConnection connection2 = new SqlConnection(connectionString))
                                    {
                                        connection2.Open();

                                        using (SqlCommand command2 = new SqlCommand($"SELECT top 1 K{Purity} FROM goldrates WHERE K{Purity} = K{Purity} order by ratedate desc", connection2))
                                        {
                                            object result = command2.ExecuteScalar();
                                            decimal parsedValue = 0;
                                            if (result != null)
                                            {
                                                parsedValue = Convert.ToDecimal(result);
                                            }
                                            else
                                            {
                                                throw new Exception("Gold rate not found for the given purity.");
                                            }
                                            var subItems = new List<string>();
                                            // Rows accumulate instead of returning, so one failing
                                            // lookup for any row discards the whole list and
                                            // yields a 500.
                                            itemData.Add(new
                                            {
                                                itemid = Convert.ToInt32(reader["itemid"]),
                                                ItemName = itemName,
                                                tagno = reader["TagNo"].ToString(),
                                                karat = Purity,
                                                totalWeight = parsedValueGrossWeight,
                                                totalmaking = parsedValueGrossWeight * parsedValue,
                                                images = GetItemImages("SELECT ImageName FROM Images WHERE TagNo = @TagNo", reader["TagNo"].ToString())
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, itemData);
                }


            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Runs the same grouped query as EcomStockItemByType under a separate route and returns
        /// the same shape: one object per distinct item id, item name and item type.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/GetMenuEcomBELBENIX")]
        [HttpGet]
        public HttpResponseMessage GetMenuEcom()
        {

            try
            {

                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                List<dynamic> itemData = new List<dynamic>();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand("select it.itemid,it.itemname,st.itemtype from Stocks st inner join items it on it.itemid = st.itemid group by it.itemid, it.itemname , st.itemtype", connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var data = new
                            {
                                itemid = Convert.ToInt32(reader["itemid"].ToString()),
                                itemname = reader["itemname"].ToString(),
                                itemtype = reader["itemtype"].ToString(),
                            };  
                            itemData.Add(data);
                        }
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, itemData);
                }


            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }



        /// <summary>
        /// Pages available stock of one item name and item type through Entity Framework. Only tags
        /// with at least one Images row are kept.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/EcomStockBELBENIX")]
        [HttpGet]
        public HttpResponseMessage EcomStock(string ItemName ,int pageSize, int pageNumber , string ItemType)
        {


            try
            {
                // Page numbers are 1-based: page 3 with pageSize 12 gives skip 24, so rows 25 to
                // 36 in TagNo order are returned.
                var skip = (pageNumber - 1) * pageSize;
                // The OrderBy gives pages a stable order and is also required, because LINQ to
                // Entities rejects Skip on an unordered query.
                List<Stock> items = db.Stocks.Where(s => s.ItemName == ItemName && s.Status == "Available" && s.ItemType == ItemType && db.Images.Any(img => img.TagNo == s.TagNo)).OrderBy(s => s.TagNo).Skip(skip).Take(pageSize).ToList();

                foreach (var item in items)
                {
                    // Each item runs its own Images query, and the loaded list replaces the
                    // entity's Images before serialization.
                    item.Images = db.Images.Where(a => a.TagNo == item.TagNo).ToList();
                    // Casting to decimal? makes Sum return null rather than throw when a tag has
                    // no StoneDetails rows.
                    var stonesprice = db.StoneDetails.Where(a => a.TagNo == item.TagNo).Sum(a => (decimal?)a.SalePrice);
                }

                // The Stock entities themselves are serialized, including the Images lists just
                // attached.
                return Request.CreateResponse(HttpStatusCode.OK, items);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Returns up to nine available stock rows, each priced and given images the same way as
        /// EcomStockItem.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/itemsecomBELBENIX")]
        [HttpGet]
        public HttpResponseMessage GetItemsEcoms()
        {

            try
            {

                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                List<dynamic> itemData = new List<dynamic>();

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    // No ORDER BY, so the nine rows chosen are whichever SQL Server returns first.
                    using (SqlCommand command = new SqlCommand("SELECT TOP 9 TagNo, Purity, GrossWeight,itemid FROM Stocks WHERE Status = 'Available'", connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var Purity = reader["Purity"].ToString();
                            decimal parsedValueGrossWeight = Convert.ToDecimal(reader["GrossWeight"]);
                            int itemid = Convert.ToInt32(reader["itemid"]);

                            using (SqlConnection connection1 = new SqlConnection(connectionString))
                            {
                                connection1.Open();

                                using (SqlCommand command1 = new SqlCommand($"select itemname from items where itemid = {itemid}", connection1))
                                {

                                    object itemNameResult = command1.ExecuteScalar();

                                    var itemName = itemNameResult.ToString();
                                    if (itemName != null)
                                    {
                                        itemName = itemNameResult.ToString();
                                    }
                                    else
                                    {
                                        throw new Exception("Gold rate not found for the given purity.");
                                    }
                                    using (SqlConnection connection2 = new SqlConnection(connectionString))
                                    {
                                        connection2.Open();

                                        // A Purity with no matching K column makes this query
                                        // fail, which turns the whole response into a 500.
                                        using (SqlCommand command2 = new SqlCommand($"SELECT top 1 K{Purity} FROM goldrates WHERE K{Purity} = K{Purity} order by ratedate desc", connection2))
                                        {
                                            object result = command2.ExecuteScalar();
                                            decimal parsedValue = 0;
                                            if (result != null)
                                            {
                                                parsedValue = Convert.ToDecimal(result);
                                            }
                                            else
                                            {
                                                throw new Exception("Gold rate not found for the given purity.");
                                            }
                                            var subItems = new List<string>();
                                            itemData.Add(new
                                            {
                                                itemid = Convert.ToInt32(reader["itemid"]),
                                                ItemName = itemName,
                                                tagno = reader["TagNo"].ToString(),
                                                karat = Purity,
                                                totalWeight = parsedValueGrossWeight,
                                                totalmaking = parsedValueGrossWeight * parsedValue,
                                                images = GetItemImages("SELECT ImageName FROM Images WHERE TagNo = @TagNo", reader["TagNo"].ToString())
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, itemData);
                }


            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        // Helper method to execute a query and retrieve a list of strings
        private string[] GetItemImages(string query, string tagNo)
        {
            // Any failure, from reading configuration to running the query, makes the method
            // return null, and callers then serialize images as null.
            try
            {
                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                // The array always has three slots, and unfilled slots stay null. A tag with one
                // image yields [name, null, null], and a tag with none yields three nulls.
                string[] values = new string[3];
                int count = 0;
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        // A null tagNo is sent as SQL NULL, which matches no TagNo, so the result
                        // is three nulls.
                        command.Parameters.AddWithValue("@TagNo", (object)tagNo ?? DBNull.Value);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string value = reader["ImageName"].ToString();

                                // count runs 0 to 2 while filling. When a fourth row is read the
                                // array is already full and is returned early, so a tag with five
                                // images yields the first three SQL Server returns.
                                if (count <= 2)
                                {
                                    values[count] = value;
                                    count++;
                                }
                                else
                                {
                                    return values;
                                }
                            }
                        }
                    }

                    return values;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Entity Framework counterpart to GetItemsEcoms. It returns the nine available stock rows
        /// with the highest StockId, each with all of its Images rows attached, not capped at
        /// three, and with no price computed.
        /// </summary>
        [AllowAnonymous]
        [Route("api/dashboard/itemsecomsBELBENIX")]
        [HttpGet]
        public HttpResponseMessage GetItemsEcom()
        {

            try
            {
                List<Stock> items = db.Stocks.Where(a => a.Status == "Available").OrderByDescending(a => a.StockId).Take(9).ToList();

                foreach (var item in items)
                {
                    // One Images query per item, so nine items mean nine extra round trips after
                    // the stock query.
                    item.Images = db.Images.Where(a => a.TagNo == item.TagNo).ToList();
                }

                return Request.CreateResponse(HttpStatusCode.OK, items);

            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Requires an authenticated caller. Responds 200 with the scraped rate as a number, or 200
        /// with the string "null" if GetGoldRate throws. GetGoldRate itself returns 0.0 on failure,
        /// so a failed scrape reaches the client as 0.
        /// </summary>
        [Authorize]
        [Route("api/goldRate/getOnlineOmanGoldRateBELBENIX")]
        [HttpGet]
        public HttpResponseMessage GetOnlineOmanGoldRate()
        {
            double goldRate;
            try
            {
                goldRate = GetGoldRate();
            }
            catch (Exception ex)
            {
                goldRate = 0.0;
                return Request.CreateResponse(HttpStatusCode.OK, "null");
            }

            return Request.CreateResponse(HttpStatusCode.OK, goldRate);
        }

        /// <summary>
        /// Scrapes a price from the text of a web page whose address comes from the GoldPriceUrl
        /// app setting, or from a built-in default when the setting is absent. It finds the first
        /// occurrence of "Ask" and takes the 10 characters that start 52 characters after it. It
        /// then cleans that slice and parses it as a double.
        /// </summary>
        public double GetGoldRate()
        {
            string goldRate = "";
            try
            {
                string response = ReadTextFromUrl(ConfigurationManager.AppSettings["GoldPriceUrl"] ?? "https://www.kitco.com/charts/gold");

                 // If "Ask" is missing, IndexOf returns -1 and the slice starts 51 characters in.
                 // A response too short for the slice makes Substring throw, which also ends in
                 // 0.0.
                 int goldindex = Convert.ToInt32(response.IndexOf("Ask"));
                 goldRate = response.Substring(goldindex + 52, 10);
                Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9.* -]");
                goldRate = rgx.Replace(goldRate, "");
                return Convert.ToDouble(goldRate);
            }
            catch (Exception ex)
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Sets process-wide ServicePointManager options before each download. TLS 1.2 as the only
        /// allowed protocol, plus Expect: 100-continue, then apply to every later
        /// ServicePointManager-based request in the process. The whole body is read into one string
        /// as UTF-8, and a byte-order mark is allowed to select another encoding.
        /// </summary>
        private string ReadTextFromUrl(string url)
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (WebClient client = new WebClient())
            using (Stream stream = client.OpenRead(url))
            using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8, true))
                return streamReader.ReadToEnd();
        }
    }
}
