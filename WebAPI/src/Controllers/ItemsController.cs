/*
 * Serves the item catalogue. Anonymous callers can fetch item abbreviations and the tag numbers of
 * stock marked 'Not Available', and authorized callers can list items, list items of one type
 * through a stored procedure, and save or remove items. Most reads and writes go through the
 * ApplicationDbContext field, while two actions open their own SqlConnection, one from the
 * ShopConnection setting and one from DALHelper.ConnectionString. PostItem uses the item's update
 * field to choose between insert and update, and in both cases asks AccountDAL.isExist whether
 * another item already has the same abbreviation before saving.
 */
namespace WebAPI.Controllers
{
    using BusinesEntities;
    using DAL;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using WebAPI.Models;
    using System.Web.Http;
    using Microsoft.AspNet.Identity;
    using System.Data.Entity;

    public class ItemsController : ApiController
    {
        AccountDAL ac=new AccountDAL();
        private ApplicationDbContext db = new ApplicationDbContext();
        [Authorize]
        [HttpGet]
        [Route("api/items/getAllItems")]
        public HttpResponseMessage itemList()
        {
            var userId = User.Identity.GetUserId();		
		    var branchId = db.Users.Where(a=>a.Id == userId).Select(b=>b.BranchId).FirstOrDefault();
            List < Item> vs = new List<Item>();
            // Every item row is returned, sorted alphabetically by ItemName.
            vs = db.Items.OrderBy(c=>c.ItemName).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, vs);
         }
     
        [HttpGet]
        [AllowAnonymous]
        [Route("getAbb")]
        public HttpResponseMessage itemsAbbreviation()
        {
            List<string> vs = new List<string>();
            vs = db.Items.Select(a => a.Abbreviation).ToList();
            // The list is serialized to a JSON string first, so the body is that string encoded
            // again as JSON: a quoted string holding ["A","B"], not a bare array.
            return Request.CreateResponse(HttpStatusCode.OK, JsonConvert.SerializeObject(vs));
        }

        [HttpGet]
        [AllowAnonymous]
        [Route("getAbbJson")]
        public HttpResponseMessage JsonItemsAbbreviation()
        {
            List<string> vs1 = new List<string>();
            List<string> vs2 = new List<string>();
            // Both queries share this one open connection and run one after the other. Each reader
            // is disposed before the next command starts, because a connection without MARS cannot
            // hold two open readers.
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ShopConnection"].ConnectionString;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();

                // Execute the first query
                using (SqlCommand cmd1 = new SqlCommand("SELECT Abrivation FROM Item", con))
                {
                    using (SqlDataReader reader = cmd1.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            vs1.Add(reader["Abrivation"].ToString());
                        }
                    }
                }

                // Execute the second query
                using (SqlCommand cmd2 = new SqlCommand("SELECT TagNo FROM Stock WHERE Status = 'Not Available'", con))
                {
                    using (SqlDataReader reader = cmd2.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            vs2.Add(reader["TagNo"].ToString());
                        }
                    }
                }
            }
            // This serializes as an object with Abbreviations and TagNumbers arrays; a list is
            // empty when its query finds no rows.
            var result = new
            {
                Abbreviations = vs1,
                TagNumbers = vs2
            };
            

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        [Authorize]
        [HttpGet]
        [Route("api/items/getItemsByType")]
        public HttpResponseMessage itemListByType(string type)
        {
            SqlConnection con = new SqlConnection(DALHelper.ConnectionString);
            SqlCommand cmd = new SqlCommand("GetAllItemsByType", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // The type string is passed as the @IType parameter of GetAllItemsByType, not placed
            // in the SQL text.
            cmd.Parameters.Add("@IType", SqlDbType.NVarChar).Value = type;
            List<Item> itemList = null;
            try
            {
                con.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                // The list is created only once a first row is read, so a type with no matching
                // rows leaves itemList null, and the response body is null rather than an empty
                // array.
                if (rdr.Read())
                {
                    itemList = new List<Item>();
                    if (itemList == null)
                    {
                        itemList = new List<Item>();
                    }
                    do
                    {
                        Item item = new Item();
                        // Only ItemId, ItemName and Abbreviation are filled from each row;
                        // Convert.ToInt32 throws if ItemId is DBNull.
                        item.ItemId = Convert.ToInt32(rdr["ItemId"]);
                        item.ItemName = rdr["ItemName"].ToString();
                        item.Abbreviation = rdr["Abbreviation"].ToString();
                        itemList.Add(item);
                    } while (rdr.Read());
                }
                rdr.Close();


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed here whether reading finished or an exception was
                // rethrown.
                if (con.State == ConnectionState.Open)
                    con.Close();
            }

            object jsonObj=null;
            if (itemList != null)
            {
                jsonObj = itemList.ToList();
            }

            return Request.CreateResponse(HttpStatusCode.OK, jsonObj);
        }
       
        [Authorize]
        [HttpPost]
        [Route("api/items/saveItem")]
        public HttpResponseMessage PostItem(Item item)
        {
            try
            {
                if(item != null)
                {
                    var userId = User.Identity.GetUserId();
                    // SingleOrDefault gives null when no user matches the id and throws if more
                    // than one does; the catch below turns that into a 500.
                    var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                    item.BranchId = branchId;
                    item.UserId = userId;
                    // An update value above -1 means insert, and -1 or below means update of the
                    // row named by ItemId; e.g. update = 0 inserts and update = -1 edits.
                    if (item.update > -1) 
                    {
                        if (!ac.isExist("select * from Items where  Abbreviation= '" + EscapeSql(item.Abbreviation) + "'"))
                        {
                            // CreatedOn is set to UTC plus five hours, here and again on every
                            // edit.
                            item.CreatedOn = DateTime.UtcNow.AddHours(5);
                            db.Items.Add(item);
                            db.SaveChanges();
                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "item saved successfully", data = item });
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new {message= "item already exist" });
                        }
                    }
                    else
                    {
                        // The duplicate check skips the item's own ItemId, so an edit may keep its
                        // abbreviation; e.g. item 7 may keep 'RNG' unless another item already
                        // holds it.
                        if (!ac.isExist("select * from Items where (Abbreviation= '"+ EscapeSql(item.Abbreviation) + "') and ItemId!=" + item.ItemId.ToString()))
                        {
                            item.CreatedOn = DateTime.UtcNow.AddHours(5);
                            // The Modified state writes every column from the posted object,
                            // including the BranchId and UserId just copied from the current user.
                            db.Entry<Item>(item).State = System.Data.Entity.EntityState.Modified;
                            db.SaveChanges();
                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "item saved successfully", data = item });
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "item already exist" });
                        }

                    }
                }
                else
                {
                return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "invalid data" });
                }
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError,new {message="internal server error" });
            }
           
        }


        [Authorize]
        [HttpDelete]
        [Route("api/items/delete")]
        public IHttpActionResult DeleteItem(int id)
        {
            // Find looks the item up by primary key. A missing id returns 404; otherwise the row
            // is removed outright rather than flagged.
            var result = db.Items.Find(id);
            if(result==null)
            {
                return this.NotFound();
            }
            db.Items.Remove(result);
            db.SaveChanges();
            return Ok("Successful");           
        }

        /// <summary>
        /// Each ' becomes '' so the value fits inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
