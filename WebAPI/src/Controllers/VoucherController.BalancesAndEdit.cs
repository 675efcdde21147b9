/*
 * Two authorised GET endpoints on the voucher controller read ledger data, with every
 * branch-filtered query using the branch of the signed-in user. GetAccountBalances works out an
 * account code, possibly from a child account name, and clears a transaction id that does not
 * belong to that code. It then runs the AccountBalances stored procedure and packs the balances
 * with open sales, orders and purchases into a six-slot array. GetEditVoucherData rebuilds a saved
 * voucher's payment view: its account and account master, plus its currency, gold, cheque and
 * online detail rows. Both catch any exception and still answer with status OK and a message
 * object.
 */
using BusinesEntities;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        /// <summary>
        /// Response slots: 0 holds balance rows from the procedure, 1 holds "Customer Party" when
        /// an account master exists, 2 holds sales with nonzero remaining cash, 3 holds orders with
        /// something remaining, 4 holds purchases with something remaining, and 5 holds sales not
        /// tied to an order.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/voucher/getAccountBalances")]
        public HttpResponseMessage GetAccountBalances(string code, string childName = null, int? TrId = null, string FormType = null)
        {
            try
            {
                string userId = User.Identity.GetUserId();
                // If no user row matches, the branch id is 0, and the branch-filtered queries
                // below then match only rows stored with branch 0.
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                //TrId check if invalid tr change to null
                if (TrId != null)
                {
                    string accCode = "";
                    if (FormType == "Purchase")
                    {
                        accCode = db.Purchases.Where(a => a.PurchaseId == TrId && a.BranchId == branchId).Select(b => b.AccountNo).SingleOrDefault();
                        if (code != accCode)
                        {
                            TrId = null;
                        }
                    }
                    else if (FormType == "Sale")
                    {
                        accCode = db.Sales.Where(a => a.SalesNo == TrId && a.BranchId == branchId).Select(b => b.AccountNo).SingleOrDefault();
                        if (code != accCode)
                        {
                            TrId = null;
                        }

                    }
                    else
                    {
                        accCode = db.WorkerDealings.Where(a => a.WorkerDealingId == TrId && a.BranchId == branchId).Select(b => b.ChildCode).SingleOrDefault();
                        if (code != accCode)
                        {
                            TrId = null;
                        }
                    }
                }
                //child account to code convert
                if (childName == "null")
                {
                    childName = null;
                }
                // A child name overrides the passed code; if no child account in the branch has
                // that name, code becomes null.
                if (childName != null)
                {
                    code = "";
                    code = db.ChildAccounts.Where(a => a.ChildName == childName && a.BranchId == branchId).Select(b => b.ChildCode).SingleOrDefault();
                }

                object[] myobj = new object[6];
                string query = "AccountBalances";
                SqlConnection sqlConnection = new SqlConnection(DAL.DALHelper.ConnectionString);
                SqlCommand sqlCommand = new SqlCommand(query, sqlConnection);
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@code", code));
                sqlCommand.Parameters.Add(new SqlParameter("@TrId", TrId));
                sqlCommand.Parameters.Add(new SqlParameter("@BranchId", branchId));
                sqlCommand.Parameters.Add(new SqlParameter("@type", FormType));
                List<AccountMaster> results = new List<AccountMaster>();

                AccountMaster c = new AccountMaster();
                try
                {
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    // The first Read decides whether any rows exist, and the do-while then maps
                    // each row, including that first one, to an AccountMaster with Balance from
                    // Result and Type from Type.
                    if (sqlDataReader.Read())
                    {
                        do
                        {
                            AccountMaster obj = new AccountMaster();
                            obj.Balance = Convert.ToDecimal(sqlDataReader["Result"]);
                            obj.Type = sqlDataReader["Type"].ToString();
                            results.Add(obj);
                        }
                        while (sqlDataReader.Read());
                    }
                    sqlDataReader.Close();
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // Runs whether reading succeeded or threw, so the connection is closed on both
                    // paths.
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        sqlConnection.Close();
                    }
                }

                // The account master and order queries carry no branch filter, so they run only
                // when the code is a child account of this branch; otherwise c is null and orders
                // is empty.
                bool codeInBranch = db.ChildAccounts.Any(a => a.ChildCode == code && a.BranchId == branchId);

                c = codeInBranch ? db.AccountMasters.Where(a => a.ChildCode == code).SingleOrDefault() : null;

                List<Sale> sales = db.Sales.Where(a => a.AccountNo == code && a.BranchId == branchId && a.RemainingCashBalance != 0 && a.Status == "Available").ToList();
                // The Remaining() filter runs in memory, after the first ToList has loaded all of
                // the account's orders.
                List<Order> orders = codeInBranch
                    ? db.Orders.Where(a => a.AccountNo == code).ToList().Where(a => (a.Remaining() + a.RemainingGoldRatti) > 0).ToList()
                    : new List<Order>();
                // Purchases are filtered by branch and status in the query, and by Remaining()
                // plus remaining gold ratti above zero in memory.
                List<Purchase> purchases = db.Purchases.Where(a => a.AccountNo == code && a.BranchId == branchId && a.Status == "Available").ToList().Where(a=>(a.Remaining() + a.RemainingGoldRatti) > 0).ToList();
                /////for total used in bill///
                List<Sale> sales1 = db.Sales.Where(a => a.AccountNo == code && a.BranchId == branchId && a.OrderNo == 0 && a.Status == "Available").ToList();

                if (sales != null)
                {
                    myobj[2] = sales;
                }
                if (orders != null)
                {
                    myobj[3] = orders;
                }
                if (purchases != null)
                {
                    myobj[4] = purchases;
                }
                if (sales1 != null)
                {
                    myobj[5] = sales1;
                }
                if (c != null)
                {
                    myobj[1] = "Customer Party";
                }
                // Slot 0 stays null when the procedure returned no rows.
                if (results.Count > 0)
                {
                    myobj[0] = results.ToList();
                }
                return Request.CreateResponse(HttpStatusCode.OK, myobj);

            }
            catch (Exception ex)
            {
                // Every failure, including errors rethrown from the reader, ends here, so callers
                // must look at Message rather than the status code.
                return Request.CreateResponse(HttpStatusCode.OK, new { Message = "internal server error" });
            }
        }



        /// <summary>
        /// Builds a Voucher whose paymentVm carries the account and every detail list for one
        /// voucher transaction in the caller's branch.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/voucher/GetEditVoucherData")]
        public HttpResponseMessage GetEditVoucherData(int voucherId)
        {
            try
            {
                string userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                PaymentVm nn = new PaymentVm();
                Voucher v = new Voucher();
                ChildAccount chd = new ChildAccount();
                AccountMaster amas = new AccountMaster();
                List<CurrencyDetail> cdList = new List<CurrencyDetail>();
                List<GoldDetail> gdList = new List<GoldDetail>();
                List<ChequeDetail> chqdList = new List<ChequeDetail>();
                List<OnlineDetail> onldlist = new List<OnlineDetail>();

                // The account is taken from the first voucher row of this transaction in the
                // branch whose parent code is not "1-001".
                string accCode = db.Vouchers.Where(a => a.TransactionId == voucherId && a.FormType == "Voucher" && a.ParentCode != "1-001" && a.BranchId == branchId).Select(a => a.AccountCode).FirstOrDefault();

                // The child account and account master are looked up by code alone; if no child
                // account exists, the assignment below throws and the catch returns the error
                // message.
                chd = db.ChildAccounts.Where(a => a.ChildCode == accCode).FirstOrDefault();

                amas = db.AccountMasters.Where(a => a.ChildCode == accCode).FirstOrDefault();

                chd.AccountMasters = amas;
                nn.ChildAccount = chd;
                v.paymentVm = nn;

                // Each detail list uses the same filter: this transaction id, form type "Voucher"
                // and the caller's branch.
                cdList = db.CurrencyDetails.Where(a => a.TransactionId == voucherId && a.FormType == "Voucher" && a.BranchId == branchId).ToList();
                v.paymentVm.CurrencyDetails = cdList;

                gdList = db.GoldDetails.Where(a => a.TransactionId == voucherId && a.FormType == "Voucher" && a.BranchId == branchId).ToList();
                v.paymentVm.GoldDetails = gdList;

                chqdList = db.ChequeDetails.Where(a => a.TransactionId == voucherId && a.FormType == "Voucher" && a.BranchId == branchId).ToList();
                v.paymentVm.ChequeDetails = chqdList;

                onldlist = db.OnlineDetails.Where(a => a.TransactionId == voucherId && a.FormType == "Voucher" && a.BranchId == branchId).ToList();
                // Each online detail gets its bank and the first account holder recorded for that
                // bank; this needs BankDetail to be non-null on every item, or the catch below
                // answers.
                foreach (OnlineDetail item in onldlist)
                {
                    item.BankDetail.Bank = db.Banks.Where(a => a.BankId == item.BankId).FirstOrDefault();
                    item.BankDetail.BankAccountHolder = db.BankAccountHolders.Where(a => a.BankId == item.BankId).FirstOrDefault();

                }
                v.paymentVm.OnlineDetails = onldlist;

                // The voucher is returned under the property v, next to Message "Success".
                return Request.CreateResponse(HttpStatusCode.OK, new { Message = "Success", v });
            }
            catch (Exception e)
            {
                return Request.CreateResponse(HttpStatusCode.OK, new { Message = "internal server error" });

            }

        }




    }
}
