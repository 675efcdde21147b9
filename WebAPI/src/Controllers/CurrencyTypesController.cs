/*
 * Serves currency types through authorized routes for listing all rows, saving one and deleting
 * one by id. Saving combines an Entity Framework context for the CurrencyTypes table with a raw
 * SqlConnection and SqlTransaction held in fields, which AccountDAL uses to create or reuse a
 * linked "In Hand" child account. Each outcome is returned as a string inside a 200 OK response
 * (SuccessfullSave, SuccessfullUpdate, duplicate, Invalid, Succfull), so clients must read the
 * body rather than the status code.
 */
using BusinesEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using WebAPI.Models;
using DAL;
using System.Data.SqlClient;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public class CurrencyTypesController : ApiController
    {
        AccountDAL ac = new AccountDAL();
        /// <summary>
        /// SaveCurrencyType opens con and begins trans, then passes both to AccountDAL, so any
        /// account it creates joins that transaction.
        /// </summary>
        SqlConnection con = new SqlConnection(DALHelper.ConnectionString);
        ApplicationDbContext dbs = new ApplicationDbContext();
        SqlTransaction trans;

        // GET api/currencyType/getCurrencyType
        [Authorize]
        [HttpGet, Route("api/currencyType/getCurrencyType")]
        public HttpResponseMessage GetCurrencyType()
        {
            var data = dbs.CurrencyTypes.ToList();
            return Request.CreateResponse(HttpStatusCode.OK,data);
        }

        // POST api/currencyType/saveCurrencyType
        [Authorize]
        [HttpPost, Route("api/currencyType/saveCurrencyType")]
        public IHttpActionResult SaveCurrencyType(CurrencyType currencyType)
        {
            // The connection is opened and the transaction begun before the null check, so every
            // exit, including a null body, has to roll back and close.
            using (ApplicationDbContext db = new ApplicationDbContext())
            {
                con.Open();
                trans = con.BeginTransaction();
                if (currencyType != null)
                {
                    try
                    {

                        bool ifexist = false;
                       
                        var userId = User.Identity.GetUserId();
                        // SingleOrDefault yields 0 when the user has no row and throws when there
                        // are several, which the catch reports as Invalid.
                        int bId = (from a in db.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                        
                        // Title-casing comes before both the duplicate check and the
                        // Online/Card/Cheque test, so "cheque" becomes "Cheque" and gets no
                        // account. ToTitleCase leaves an all-capital code such as "USD" unchanged.
                        currencyType.Code = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(currencyType.Code);
                        // Single quotes are doubled so the code fits inside the quoted SQL
                        // literal. ifexist is true when any row has this code, whatever its id.
                        ifexist = ac.isExist("select * from CurrencyTypes where Code= '" + currencyType.Code.Replace("'", "''") + "'");

                        var childaccount = new ChildAccount();
                        // An update value above -1 (for example 0) inserts a new row. A value of
                        // -1 or lower edits the row named by CurrencyId.
                        if (currencyType.update > -1)
                        {
                            if (ifexist == false)
                            {
                                currencyType.IsActive = true;
                                currencyType.CreatedOn = DateTime.UtcNow.AddHours(5);
                                if (currencyType.Code != "Online" && currencyType.Code != "Card" && currencyType.Code != "Cheque")
                                {
                                    // Looks for an account named after the upper-cased code (for
                                    // example "Usd" becomes "USD In Hand"). An existing account is
                                    // reused so that no second one is created.
                                    childaccount = dbs.ChildAccounts.Where(a => a.ChildName == currencyType.Code.ToUpper() + " In Hand").SingleOrDefault();
                                    if (childaccount == null)
                                    {
                                        //Creating a Childe Account

                                        currencyType.childCode = new AccountDAL().CreateAccount(1, currencyType.Type, currencyType.Code.ToUpper() + " In Hand",
                                               0, 1, 0, 0, con, trans, bId, userId);
                                        childaccount = new AccountDAL().GetChildByCode(currencyType.childCode, con, trans);
                                    }
                                    else
                                    {
                                        currencyType.childCode = childaccount.ChildCode;
                                    }
                                }
                                db.CurrencyTypes.Add(currencyType);
                                db.SaveChanges();
                                // The commit follows EF's SaveChanges. If SaveChanges throws, the
                                // catch rolls back any account created on trans.
                                trans.Commit();
                                return Ok("SuccessfullSave");
                            }
                            else
                            {
                                trans.Rollback();
                                return Ok("duplicate");
                            }
                        }
                        else
                        {
                            // An edit passes when the code already belongs to this CurrencyId or
                            // is unused. Renaming row 2 to a code held by row 5 fails both tests
                            // and returns duplicate.
                            if (ac.isExist("select * from CurrencyTypes where Code= '" + currencyType.Code.Replace("'", "''") + "' and CurrencyId=" + currencyType.CurrencyId.ToString()) || ifexist == false)
                            {
                                // Marking the entity Modified writes every mapped column from the
                                // request body, so fields the client omits are saved as their
                                // defaults.
                                db.Entry(currencyType).State = System.Data.Entity.EntityState.Modified;
                                db.SaveChanges();
                                trans.Commit();
                                return Ok("SuccessfullUpdate");
                            }

                            else
                            {
                                trans.Rollback();
                                return Ok("duplicate");
                            }
                        }
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return Ok("Invalid");
                    }
                    finally
                    {
                        if (con.State == System.Data.ConnectionState.Open)
                        {
                            con.Close();
                        }

                    }
                }
                else
                {
                    // The finally block does not cover this branch, so the transaction is rolled
                    // back and the connection closed here.
                    trans.Rollback();
                    con.Close();
                    return Ok("Invalid");
                }
            }
        }

        // GET api/currencyType/delete
        [Authorize]
        [HttpGet, Route("api/currencyType/delete")]
        public IHttpActionResult Delete(int id)
        {
            // Find returns null for an unknown id, and Remove then throws, so a missing row
            // returns Invalid just as a failed delete does.
            CurrencyType ed = dbs.CurrencyTypes.Find(id);
            try
            {
                dbs.CurrencyTypes.Remove(ed);
                dbs.SaveChanges();
            }
            catch (Exception)
            {
                return Ok("Invalid");
            }
            return Ok("Succfull");
        }


        private bool CurrencyMasterExists(int id)
        {
            return dbs.CurrencyTypes.Count(e => e.CurrencyId == id) > 0;
        }
    }
}
