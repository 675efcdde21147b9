/*
 * Exposes authorized HTTP endpoints for a chart of accounts: main heads, sub heads, head accounts
 * and account types. Two data paths run side by side. The heads endpoints run raw ADO.NET commands
 * against the DefaultConnection string. The account-type endpoints use the Entity Framework
 * context, plus AccountDAL for name checks and parent accounts. Only SaveAccountType uses the
 * shared con and trans fields: it opens the connection and begins the transaction before the
 * AccountDAL calls that take them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinesEntities;
using BusinesEntities.ViewModel;
using DAL;
using WebAPI.Models;
using System.Configuration;

namespace WebAPI.Controllers
{
    public class AccountTypesController : ApiController
    {
        /// <summary>
        /// Used only by SaveAccountType, for name-existence checks and for finding or creating the
        /// parent account of a new type.
        /// </summary>
        AccountDAL ac = new AccountDAL();//Account access layer
        /// <summary>
        /// Set up only in SaveAccountType's insert branch, which opens con, begins trans on it, and
        /// commits and closes both after the entity save.
        /// </summary>
        SqlConnection con = new SqlConnection(DALHelper.ConnectionString);// For connection
        SqlTransaction trans;     // For transaction
        /// <summary>
        /// Web API builds a controller per request, so this context and the fields around it live
        /// for one request.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        /// <summary>
        /// Read when the controller is constructed. Each heads endpoint opens its own connection
        /// from it inside a using block, so the connection closes when the block exits.
        /// </summary>
        private string cs = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

        // ---------------- GET MAIN HEADS ----------------
        [Authorize]
        [HttpGet]
        [Route("api/accounts/main-heads")]
        public IHttpActionResult GetMainHeads()
        {
            List<MainHeadAccount> list = new List<MainHeadAccount>();

            using (SqlConnection conn = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand(
                    "SELECT Id, MainHeadName FROM MainHeadAccounts", conn);

                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // The (int) casts need non-null integer columns; a DBNull value would throw
                // InvalidCastException.
                while (dr.Read())
                {
                    list.Add(new MainHeadAccount
                    {
                        Id = (int)dr["Id"],
                        MainHeadName = dr["MainHeadName"].ToString()
                    });
                }
            }

            // An empty table yields an empty list with status 200.
            return Ok(list);
        }

        // ---------------- GET SUB HEADS ----------------
        [Authorize]
        [HttpGet]
        [Route("api/accounts/get-sub-heads")]
        public IHttpActionResult GetSubHeads()
        {
            List<SubHeadAccount> list = new List<SubHeadAccount>();

            using (SqlConnection conn = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand(
                    "SELECT Id, SubHeadName, MainHeadAccountsId FROM SubHeadAccounts", conn);

                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    // Every sub head is returned unfiltered; MainHeadAccountsId links each one to
                    // its main head.
                    list.Add(new SubHeadAccount
                    {
                        Id = (int)dr["Id"],
                        SubHeadName = dr["SubHeadName"].ToString(),
                        MainHeadAccountsId = (int)dr["MainHeadAccountsId"]
                    });
                }
            }

            return Ok(list);
        }

        [Authorize]
        [HttpPost]
        [Route("api/accounts/add-sub-heads")]
        public IHttpActionResult AddSubHead(SubHeadAccount model)
        {
            using (SqlConnection conn = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand(
                  @"INSERT INTO SubHeadAccounts (SubHeadName, MainHeadAccountsId)
                  VALUES (@name, @mainId)", conn);

                // Values go in as parameters, not as SQL text; AddWithValue infers each parameter
                // type from the CLR value.
                cmd.Parameters.AddWithValue("@name", model.SubHeadName);
                cmd.Parameters.AddWithValue("@mainId", model.MainHeadAccountsId);

                conn.Open();
                cmd.ExecuteNonQuery();
            }

            return Ok("Sub Head Added");
        }
        [Authorize]
        [HttpPost]
        [Route("api/accounts/add-head-accounts")]
        public IHttpActionResult AddHeadAccount(HeadAccountAsParent model)
        {
            using (SqlConnection conn = new SqlConnection(cs))
            {
                SqlCommand cmd = new SqlCommand(
              @"INSERT INTO HeadAccounts (HeadCode, HeadName)
              VALUES (@code, @name)", conn);

                cmd.Parameters.AddWithValue("@code", model.HeadCode);
                // A missing HeadName is stored as an empty string; HeadCode is passed through
                // unchanged.
                cmd.Parameters.AddWithValue("@name", model.HeadName ?? "");

                conn.Open();
                cmd.ExecuteNonQuery();
            }
            return Ok("Head Account Added");
        }

        #region added


        [Authorize]
        [Route("api/accountType/getAccountType")]
        [HttpGet]
        public HttpResponseMessage GetAccountTypes()
        {
            // Sorted alphabetically by Name.
            List<AccountType> appflows = db.AccountTypes.OrderBy(x => x.Name).ToList();

            return Request.CreateResponse(HttpStatusCode.OK, appflows);
        }

        [Authorize]
        [Route("api/accountType/getHeadList")]
        [HttpGet]
        public HttpResponseMessage GetHeadList()
        {
            // Every head account, in no set order.
            List<HeadAccount> headList = db.HeadAccounts.ToList();
            return Request.CreateResponse(HttpStatusCode.OK, headList);
        }

        [Authorize]
        [Route("api/accountType/getParents")]
        [HttpGet]
        public HttpResponseMessage GetParentsByHead(int? headCode)
        {
            // Filters by head code and always leaves out the parent named "Current Asset". The
            // list is wrapped in an object with msg and data, unlike the other GETs, which return
            // bare lists.
            List<ParentAccount> parent = db.ParentAccounts.Where(x => x.HeadCode == headCode && x.ParentName != "Current Asset").ToList();
            return Request.CreateResponse(HttpStatusCode.OK, new { msg = "data fetched successfully", data = parent });

        }

        [Authorize]
        [Route("api/accountType/getAccountByType")]
        [HttpGet]
        public HttpResponseMessage AccountypeHeadCode()
        {
            // An inner join on HeadCode, so account types whose HeadCode matches no head account
            // are left out. A type matching two heads appears twice, once per head.
            List<AccountTypeHeadCodeVM> queryResult = (db.AccountTypes.Join(db.HeadAccounts,
                        accountType => accountType.HeadCode,
                        headAccount => headAccount.HeadCode,
                        (accountType, headAccount) => new { accountType, headAccount }).OrderBy(acc => acc.accountType.Name)
                        .Select(res => new AccountTypeHeadCodeVM
                        {
                            HeadAccount = res.headAccount,
                            AccountType = res.accountType
                        })).ToList();
            
            return Request.CreateResponse(HttpStatusCode.OK, queryResult);
        }


        [Authorize]
        [Route("api/accountType/saveAccountType")]
        [HttpPost]
        public IHttpActionResult SaveAccountType(AccountType accountType)
        {
            if (accountType != null)
            {
                try
                {
                    // Doubles each single quote so the name fits inside the quoted literal below,
                    // e.g. O'Neil becomes O''Neil.
                    string safeName = (accountType.Name ?? "").Replace("'", "''");
                    bool isAccountTypeExist = ac.isExist("select * from AccountTypes where Name= '" + safeName + "'");
                    // update at -1 or above takes the insert path; any value below -1 takes the
                    // update path.
                    if (accountType.update > -1)
                    {
                        // On insert, any existing row with the same name makes the request a
                        // duplicate.
                        if (isAccountTypeExist == false)
                        {
                            con.Open();
                            trans = con.BeginTransaction();

                            ParentAccount pAcc = new ParentAccount();
                            // Looks up a parent by name and head code on the open connection. Only
                            // when none is found does it create one, with a ParentCode generated
                            // from the head code. Every newly inserted type therefore ends up with
                            // a same-named parent under its head.
                            pAcc = ac.GetParent(accountType.Name, accountType.HeadCode.ToString(), con, trans);
                            if (pAcc == null)
                            {
                                pAcc = new ParentAccount();
                                pAcc.HeadCode = accountType.HeadCode;
                                pAcc.ParentName = accountType.Name;
                                pAcc.ParentCode = ac.CreateParentCode(pAcc.HeadCode);
                                ac.CreateParentAccount(pAcc);
                            }


                            // Uses server local time, and the type is always saved as active.
                            accountType.CreatedOn = DateTime.Now;
                            accountType.IsActive = true;

                            db.AccountTypes.Add(accountType);
                            db.SaveChanges();

                            // Reached only after SaveChanges returns without throwing.
                            trans.Commit();
                            con.Close();

                            // Outcomes are reported as body strings under status 200, including
                            // "duplicate".
                            return Ok("SuccessfullSave");
                        }
                        else
                        {
                            return Ok("duplicate");
                        }
                    }
                    else
                    {
                        // The update passes when the name already belongs to this same
                        // AccountTypeId or to no row at all. For example, renaming Id 5 to "Cash"
                        // passes if row 5 is Cash or no row is Cash; if Id 7 is Cash, the result
                        // is "duplicate".
                        if (ac.isExist("select * from AccountTypes where Name= '" + safeName + "' and AccountTypeId=" + (accountType.AccountTypeId).ToString() + "") || isAccountTypeExist == false)
                        {
                            // Updates also overwrite CreatedOn and IsActive. The Modified state
                            // writes every mapped column from the posted object.
                            accountType.IsActive = true;
                            accountType.CreatedOn = DateTime.Now;
                            db.Entry(accountType).State = System.Data.Entity.EntityState.Modified;
                            db.SaveChanges();
                            return Ok("SuccessfullUpdate");
                        }
                        else
                        {
                            return Ok("duplicate");
                        }
                    }
                }
                catch (Exception ext)
                {
                    // Rolls back trans and closes con, then rethrows the caught exception to the
                    // caller.
                    trans.Rollback();
                    con.Close();
                    throw ext;
                }

            }
            else
            {
                // A null body, for example one that failed to bind, gets "Invalid" rather than an
                // error status.
                return Ok("Invalid");
            }
        }


        [Authorize]
        [Route("api/accountType/delete")]
        [HttpDelete]
        public IHttpActionResult DeleteAccountType(int id)
        {
            // Looks the type up by primary key and answers 404 when no row has that id.
            AccountType accountType = db.AccountTypes.Find(id);
            if (accountType == null)
            {
                return NotFound();
            }
            // Removes only the account type row; the parent account made when it was saved is left
            // as it is.
            db.AccountTypes.Remove(accountType);
            db.SaveChanges();
            return Ok("Successful");
        }

        #endregion
    }
}
