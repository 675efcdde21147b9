/*
 * Serves bank account holders over authorized HTTP routes: one lists a bank's holders, one lists
 * active holders with their bank and a flag for whether any voucher uses their ledger code, and
 * one adds or updates a holder. Saving a new holder spans two stores. A raw ADO.NET connection and
 * transaction create the holder's child ledger account, while a separate Entity Framework context,
 * inside its own transaction, stores the holder and a matching account master. The ADO.NET
 * transaction is committed on success and rolled back on a duplicate or an exception.
 */
namespace WebAPI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Web.Http;
    using System.Web.Http.Description;
    using Microsoft.AspNet.Identity;

    public class BankAccountHoldersController : ApiController
    {
        /// <summary>
        /// Shared context used for reads; the save action writes through its own context instead.
        /// </summary>
        private readonly Models.ApplicationDbContext db = new Models.ApplicationDbContext();
        private DAL.AccountDAL ac = new DAL.AccountDAL();
        /// <summary>
        /// Created with the controller but opened only by the save action, which runs ledger
        /// account creation on it.
        /// </summary>
        SqlConnection con = new SqlConnection(DAL.DALHelper.ConnectionString);
        /// <summary>
        /// Kept as a field rather than a local so the catch block in the save action can reach it.
        /// </summary>
        SqlTransaction trans;

        [Authorize]
        [HttpGet]
        [Route("api/bankAccountHolders/getBankAccountHolder")]
        public HttpResponseMessage GetBankAccountHolder(int? id)
        {

            try
            {
                List<BusinesEntities.BankAccountHolder> obj = new List<BusinesEntities.BankAccountHolder>();

                // Returns every holder of the given bank, active or not; any failure becomes a 500
                // with a generic message instead of the exception details.
                obj = db.BankAccountHolders.Where(c => c.BankId == id).ToList();
                return Request.CreateResponse(HttpStatusCode.OK, obj);
            }
            catch (Exception ex)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }

        }

        [Authorize]
        [HttpGet]
        [Route("api/bankAccountHolders/getBankAccountHolders")]
        public HttpResponseMessage GetBankAccountHold()
        {
            List<BusinesEntities.BankAccountHolder> obj1 = new List<BusinesEntities.BankAccountHolder>();

            obj1 = db.BankAccountHolders.Where(c => c.IsActive == true).ToList();
            foreach (var item in obj1)
            {
                item.Bank = db.Banks.Where(a=>a.BankId==item.BankId).SingleOrDefault();
                // FirstOrDefault yields 0 when no voucher is posted against the holder's child
                // code, so only a real voucher id sets isItemUsed; each holder costs two extra
                // queries, one for its bank and one for vouchers.
                var usedChild = db.Vouchers.Where(a => a.AccountCode == item.childCode).Select(b => b.VoucherId).FirstOrDefault();
                if (usedChild != null)
                {
                    if (usedChild != 0)
                    {
                        item.isItemUsed = true;
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK, obj1);
        }

        [Authorize]
        [HttpPost]
        [Route("api/bankAccountHolders/add")]
        public async Task<HttpResponseMessage> PostBankAccountHolder(BusinesEntities.BankAccountHolder bankAccountHolder)
        {
            try
            {
                using (var context = new Models.ApplicationDbContext())
                {
                    con.Open();
                    // The ADO.NET transaction begins before validation and lookups so the ledger
                    // account creation below can join it.
                    trans = con.BeginTransaction();
                    if (!ModelState.IsValid)
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { error = "invalid data" });

                    var userId = User.Identity.GetUserId();
                    // The caller's branch is copied onto new and updated records; a user with no
                    // matching row gives the int default 0.
                    var branchDetail = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                    int BranchId = branchDetail;
                    // Title-casing turns "ali khan" into "Ali Khan"; words written entirely in
                    // capitals are left as they are.
                    bankAccountHolder.AccountHolderName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(bankAccountHolder.AccountHolderName);
                    // The duplicate flag depends on the holder number among active holders only,
                    // not on the name; quotes are doubled before the number is embedded in the SQL
                    // text.
                    bool isDupliactecName = ac.isExist("select * from BankAccountHolders where IsActive=1 and AccountHolderNo= '" + (bankAccountHolder.AccountHolderNo ?? "").Replace("'", "''") + "'");

                    // A negative update value selects the edit path; zero or more means a new
                    // holder.
                    if (bankAccountHolder.update > -1)
                    {
                        if (!isDupliactecName)
                        {

                            var objBankAccountHolder = new BusinesEntities.BankAccountHolder();
                            objBankAccountHolder.BranchId = BranchId;
                            objBankAccountHolder.UserId = userId;
                            objBankAccountHolder.BankId = bankAccountHolder.Bank.BankId;
                            objBankAccountHolder.AccountHolderNo = bankAccountHolder.AccountHolderNo;
                            objBankAccountHolder.AccountHolderName = bankAccountHolder.AccountHolderName;
                            // CreatedOn stores UTC moved forward by a fixed five hours.
                            objBankAccountHolder.CreatedOn = DateTime.UtcNow.AddHours(5);
                            objBankAccountHolder.IsActive = true;
                            // The child ledger account is created on the ADO.NET connection and
                            // transaction and named from the holder number, so number "0123" gives
                            // "0123 In Hand"; its returned code links the holder to that account.
                            objBankAccountHolder.childCode = new DAL.AccountDAL().CreateAccount(1, "Current Asset", (objBankAccountHolder.AccountHolderNo) + " In Hand", 0, 1, 0, 0, con, trans, BranchId, userId);
                            new DAL.AccountDAL().GetChildByCode(objBankAccountHolder.childCode, con, trans);
                            // This EF transaction is separate from the ADO.NET one; the holder and
                            // account master are saved under it, and it commits before the ADO.NET
                            // transaction does.
                            var efTrans = context.Database.BeginTransaction();
                            context.BankAccountHolders.Add(objBankAccountHolder);
                            await context.SaveChangesAsync();
                            // The account master mirrors the holder and carries the same child
                            // code, with blank contact fields and an email built from the holder
                            // name plus a fixed suffix.
                            var customer = new BusinesEntities.AccountMaster()
                            {
                                Name = objBankAccountHolder.AccountHolderName,
                                LastName = "",
                                Email = objBankAccountHolder.AccountHolderName + "@nomail.com",
                                Reference = null,
                                ChildCode = objBankAccountHolder.childCode,
                                Address = "",
                                CuranceyId = 0,
                                State = "",
                                IsActive = true,
                                ShopId = 0,
                                MobileNo = "",
                                PhoneNo = "",
                                House = "",
                                Block = "",
                                Street = "",
                                Near = "",
                                AccountTypeId = 0,
                                Balance=0,
                                Type= "Current Asset",
                                CountryId=1,
                                CityId=1,
                                Making = null,
                                Cheejad = null,
                                BranchId = BranchId,
                                UserId = userId

                            };
                            context.AccountMasters.Add(customer);
                            await context.SaveChangesAsync();
                            efTrans.Commit();
                            trans.Commit();

                            return Request.CreateResponse(HttpStatusCode.OK, "SuccessfullSave");
                        }

                        else
                        {
                            trans.Rollback();
                            // Duplicates still answer 200 with a status string, so callers tell
                            // outcomes apart by the text.
                            return Request.CreateResponse(HttpStatusCode.OK, "duplicate");
                        }

                    }

                    else
                    {

                        // Editing is allowed when the record with this id already has this number
                        // or when no active holder has it. For example, holder 7 keeping number A1
                        // passes the first test, while moving it to a number held by holder 9
                        // fails both and returns duplicate.
                        if (ac.isExist("select * from BankAccountHolders where IsActive=1 and AccountHolderNo= '" + (bankAccountHolder.AccountHolderNo ?? "").Replace("'", "''") + "' and AccountHolderId= " + bankAccountHolder.AccountHolderId.ToString()) || !(isDupliactecName))
                        {
                            bankAccountHolder.BranchId = BranchId;
                            bankAccountHolder.UserId = userId;
                            bankAccountHolder.IsActive = true;
                            bankAccountHolder.CreatedOn = DateTime.UtcNow.AddHours(5);
                            bankAccountHolder.BankId = bankAccountHolder.Bank.BankId;
                            // The whole posted entity is marked modified, so every mapped column
                            // is written from the request, with branch, user, active flag and
                            // creation time overwritten here.
                            context.Entry(bankAccountHolder).State = EntityState.Modified;
                            // The linked child account is renamed to match the number, and only
                            // ChildName is flagged as changed; if no child account matches, ac is
                            // null and the next line throws into the catch block.
                            var ac = context.ChildAccounts.Where(a => a.ChildCode == bankAccountHolder.childCode).FirstOrDefault();
                            ac.ChildName = bankAccountHolder.AccountHolderNo + " In Hand";
                            context.ChildAccounts.Attach(ac);
                           
                            context.Entry(ac).Property(x => x.ChildName).IsModified = true;
                            context.SaveChanges();
                            trans.Commit();
                            return Request.CreateResponse(HttpStatusCode.OK, "SuccessfullUpdate");
                        }
                        else
                        {
                            trans.Rollback();
                            return Request.CreateResponse(HttpStatusCode.OK, "duplicate");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Rolls back the ADO.NET transaction on any exception, including failures in the
                // EF saves.
                trans.Rollback();
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }
        }

        
    }
}
