using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using WebAPI.Models;
using static BusinesEntities.enums;
using System.Data.Entity;

namespace WebAPI.Controllers
{
    public class AccountMasterController : ApiController
    {
        #region Accounts methods
        AccountDAL ac = new AccountDAL();

        [HttpGet]
        [Authorize]
        [Route("api/account/getAccountsByTypeName")]
        public HttpResponseMessage GetAccounts(string name, string type)
        {

            HttpResponseMessage response;

            try
            {
                var userId = User.Identity.GetUserId();
                // The caller's branch scopes every query below; a user with no row yields 0, so
                // nothing from another branch matches.
                int branchId = db.Users.Where(a => a.Id == userId)
                                               .Select(b => b.BranchId)
                                               .SingleOrDefault();

                if (name == null || name == "")
                {

                    response = Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "invalid data" });
                    return response;

                }

                // A missing type name yields 0 here rather than null, which the next check treats
                // as not found.
                int? id = db.AccountTypes.Where(a => a.Name == name).Select(b => b.AccountTypeId).SingleOrDefault();

                // An unknown type returns OK with an empty list instead of an error, so callers
                // need not handle a failure.
                if (id == null || id == 0)
                {
                    response = Request.CreateResponse(HttpStatusCode.OK, new { message = "account not found", data = new List<object>() });
                    return response;
                }
                // Only the literal "count" switches to counting; the count includes only active
                // accounts, while the list below also returns inactive child accounts.
                if (type == "count")
                {
                    int? count = db.AccountMasters.Count(a => a.AccountTypeId == id && a.IsActive == true && a.BranchId == branchId);
                    response = Request.CreateResponse(HttpStatusCode.OK, new { message = "data fetched successfully", data = count });
                    return response;
                }
                List<ChildAccount> lst = db.ChildAccounts.Where(a => a.AccountTypeId == id && a.BranchId == branchId)
                    .OrderBy(a => a.ChildName).ToList();

                response = Request.CreateResponse(HttpStatusCode.OK, new
                {
                    message = "data fetched successfully",
                    data = lst
                });


            }
            catch (Exception e)
            {
                response = Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });

            }
            return response;
        }


        //IsUser
        [Authorize]
        [HttpGet]
        [Route("api/account/isUser")]
        public HttpResponseMessage ISCustomer(string code)
        {

            // Any account with the code answers true, in whichever branch; this action is not
            // branch scoped.
            BusinesEntities.AccountMaster accountMaster = db.AccountMasters.Where(a => a.ChildCode == code).FirstOrDefault();
            if (accountMaster != null)
            {
                return Request.CreateResponse(HttpStatusCode.OK, true);
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.OK, false);
            }
        }

        [Authorize]
        [HttpPost]
        [Route("api/account/add")]
        public HttpResponseMessage AccountSaving(BusinesEntities.AccountMaster accountmaster)
        {

            using (var context = new ApplicationDbContext())
            using (var dbContextTransaction = context.Database.BeginTransaction())
                try
                {


                    // The DAL calls below run raw ADO.NET on the same connection and
                    // SqlTransaction, so their writes commit or roll back together with the EF
                    // changes.
                    var transaction = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    string Userid = User.Identity.GetUserId();


                    int BranchId = (from u in context.Users where u.Id == Userid select u.BranchId).FirstOrDefault();
                    accountmaster.UserId = Userid;
                    accountmaster.BranchId = BranchId;
                    // Every account saved here gets the same fixed shop id.
                    accountmaster.ShopId = 100001;

                    // The duplicate-name check excludes the account itself, so an update keeping
                    // its own name is not rejected.
                    var accountExists = context.AccountMasters
                        .Any(a => a.Name == accountmaster.Name
                        && a.AccountTypeId == accountmaster.AccountTypes.AccountTypeId
                        && a.AccountMasterId != accountmaster.AccountMasterId);
// The duplicate name is rejected only for this brand; other brands allow repeated names within a
// type.
if (DAL.DALHelper.BrandName == "Mellanix" )
{

    if (accountExists)
    {
        dbContextTransaction.Rollback();
        return Request.CreateResponse(HttpStatusCode.BadRequest,
            new { message = "Account name already exists." });
    }

}
                    // A positive update flag means create; zero or less means update an existing
                    // account.
                    if (accountmaster.update > 0)
                    {
                        // The ledger child account is created first because its generated code
                        // becomes the ChildCode stored on the party.
                        accountmaster.ChildCode = new DAL.AccountDAL().CreateAccount(accountmaster.AccountTypes.HeadCode, accountmaster.AccountTypes.Name, accountmaster.Name, accountmaster.AccountTypes.AccountTypeId, accountmaster.ShopId, 0, 0, transaction.Connection, transaction, BranchId, Userid);

                        // The new child is read back inside the transaction to confirm it exists
                        // before the party row is written.
                        var childAccount = new DAL.AccountDAL().GetChildByCode(accountmaster.ChildCode, transaction.Connection, transaction);
                        if (childAccount == null)
                        {
                            dbContextTransaction.Rollback();
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "Child account not created." });

                        }

                        new DAL.PartyDAL().AddParty(accountmaster, transaction);

                        context.SaveChanges();
                        dbContextTransaction.Commit();

                        // The new id is taken as the highest id after commit, so a concurrent
                        // insert could return another account.
                        int id = context.AccountMasters.OrderByDescending(a => a.AccountMasterId).Select(a => a.AccountMasterId).FirstOrDefault();
                        var res = getAccountMasterById(id, context);
                        return Request.CreateResponse(HttpStatusCode.OK, new { message = "Account created successfully.", data = res });
                    }
                    else
                    {
                        // Updates are limited to accounts in the caller's branch, so an id from
                        // another branch reads as not found.
                        bool accountInBranch = context.AccountMasters
                            .Any(a => a.AccountMasterId == accountmaster.AccountMasterId && a.BranchId == BranchId);
                        if (!accountInBranch)
                        {
                            dbContextTransaction.Rollback();
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "Account not found." });
                        }

                        var childAccount = new DAL.AccountDAL().GetChildByCode(accountmaster.ChildCode, transaction.Connection, transaction);
                        if (childAccount == null)
                        {
                            dbContextTransaction.Rollback();
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "Child account does not exist." });
                        }


                        // Update in Account master and child account

                        var result = new DAL.PartyDAL().updateParty(accountmaster, transaction);

                        // update account name in child account
                        var childAccountRecord = context.ChildAccounts
                            .FirstOrDefault(c => c.ChildCode == childAccount.ChildCode && c.BranchId == BranchId);

                        if (childAccountRecord != null)
                        {
                            // The ledger child account keeps the party name, so a rename is copied
                            // across in the same transaction.
                            childAccountRecord.ChildName = accountmaster.Name;
                            // Important line
                            context.Entry(childAccountRecord)
                                   .Property(x => x.ChildName)
                                   .IsModified = true;
                        }


                        context.SaveChanges();
                        dbContextTransaction.Commit();


                        var data = getAccountMasterById(accountmaster.AccountMasterId, context);

                        return Request.CreateResponse(HttpStatusCode.OK, new { message = "Account updated successfully.", data });
                    }

                }
                catch (Exception e)
                {
                    // Any failure in either branch undoes the ledger and party writes together.
                    dbContextTransaction.Rollback();

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error." });
                }
        }

        public AccountMaster getAccountMasterById(int id, ApplicationDbContext context)
        {
            AccountMaster res = context.AccountMasters.Where(a => a.AccountMasterId == id).SingleOrDefault();

            // Related lookups use the controller's shared context, not the passed one, so they run
            // outside the transaction.
            res.AccountTypes = db.AccountTypes.Where(a => a.AccountTypeId == res.AccountTypeId).SingleOrDefault();
            res.Country = db.Countries.Where(a => a.id == res.CountryId).SingleOrDefault();
            res.City = db.Cities.Where(a => a.CityId == res.CityId).SingleOrDefault();
            return res;
        }

        [Authorize]
        [HttpGet]
        [Route("api/account/GetAllAccountMaster")]
        public HttpResponseMessage GetAccountMaster(int page, int pageSize, string search = "")
        {
            var context = new ApplicationDbContext();
            List<AccountMaster> res = new List<AccountMaster>();
            var type = new AccountType();
            var country = new Country();
            var city = new City();
            try
            {

                var Userid = User.Identity.GetUserId();
                int BranchId = (from u in context.Users where u.Id == Userid select u.BranchId).SingleOrDefault();

                // Paging is 1-based: page 3 with pageSize 20 skips 40 rows and returns rows 41 to
                // 60. Mobile and name match by prefix; type matches anywhere in the text.
                res = context.AccountMasters
                  .Where(a =>
                      a.Name != "Dummy" && a.IsActive && a.BranchId == BranchId
                      && a.ChildCode != "1-001-00001"
              && a.ChildCode != "1-001-00002"
                      && (string.IsNullOrEmpty(search) ||
    a.MobileNo.StartsWith(search) ||
    a.Name.StartsWith(search) ||
                          a.Type.Contains(search)))
                  .OrderBy(a => a.Name)
                  .Skip((page - 1) * pageSize)
                  .Take(pageSize)
                  .ToList();

                foreach (AccountMaster item in res)
                {
                    item.AccountTypes = context.AccountTypes.Where(a => a.AccountTypeId == item.AccountTypeId).SingleOrDefault();
                    item.Country = context.Countries.Where(a => a.id == item.CountryId).SingleOrDefault();
                    item.City = context.Cities.Where(a => a.CityId == item.CityId).SingleOrDefault();
                }

                HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, new { message = "account master fetched successfully.", data = res });
                return response;
            }
            catch (Exception e)
            {

                // The inner message is read but the exception is rethrown unchanged, so the client
                // sees the default error response.
                var message = e.InnerException?.Message;
                throw;
            }
        }

        #endregion


        [Authorize]
        [HttpDelete]
        [Route("api/account/delete")]
        public HttpResponseMessage Delete(int id)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId)
                                               .Select(b => b.BranchId)
                                               .SingleOrDefault();

                // Find also returns an entity already tracked by this context, and the branch
                // check keeps other branches' accounts out.
                AccountMaster accountMaster = db.AccountMasters.Find(id);
                if (accountMaster == null || accountMaster.BranchId != branchId)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "account not found" });
                }

                // Deletion is soft: the account and its child account are marked inactive and
                // their rows stay.
                accountMaster.IsActive = false;

                db.AccountMasters.Attach(accountMaster);

                db.Entry(accountMaster).Property(x => x.IsActive).IsModified = true;

                // SingleOrDefault throws if the code has several child accounts, and a missing one
                // fails on the next line; both end as an internal server error with nothing saved.
                ChildAccount childAccount =  db.ChildAccounts.Where(a=>a.ChildCode == accountMaster.ChildCode && a.BranchId == branchId).SingleOrDefault();


                childAccount.IsActive = false;

                db.ChildAccounts.Attach(childAccount);

                db.Entry(childAccount).Property(x => x.IsActive).IsModified = true;

                // Both inactive flags are written in one SaveChanges, so they change together.
                db.SaveChanges();

                return Request.CreateResponse(HttpStatusCode.OK, new { message = "account deleted successfully" });
            }
            catch (Exception e)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// This context is created once per controller instance and is shared by every action that
        /// uses db.
        /// </summary>
        public ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpPut]
        [Route("api/account/edit/{id}")]
        public HttpResponseMessage Edit(int id, [FromBody] AccountMaster updatedData)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId)
                                               .Select(b => b.BranchId)
                                               .SingleOrDefault();

                AccountMaster account = db.AccountMasters.Find(id);
                // Edits are limited to the caller's branch; other ids look the same as missing
                // ones.
                if (account == null || account.BranchId != branchId)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "Account not found" });
                }

                // Update only the fields you want
                account.Name = updatedData.Name;
                account.MobileNo = updatedData.MobileNo;
                account.Address = updatedData.Address;

                // Ensure EF detects changes
                db.Entry(account).Property(x => x.Name).IsModified = true;
                db.Entry(account).Property(x => x.MobileNo).IsModified = true;
                db.Entry(account).Property(x => x.Address).IsModified = true;

                db.SaveChanges();

                return Request.CreateResponse(HttpStatusCode.OK, new { message = "Account updated successfully" });
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "Internal server error" });
            }
        }

    }

}
