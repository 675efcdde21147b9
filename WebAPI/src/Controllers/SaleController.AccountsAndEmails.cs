/*
 * Creates or updates a customer or supplier account together with its ledger child account, and
 * sends notification emails. AccountSaving runs the duplicate-mobile check, the account creation
 * and the party insert or update inside one database transaction, and the data-access helpers are
 * handed the same SQL connection and transaction so that their work commits or rolls back with it.
 * The two mail methods build a message with a blind copy to the owner address and report SMTP
 * failures through a ref string. ValidateEmail checks a single address against a pattern.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using BusinesEntities;
using WebAPI.Models;
using System.Net.Mail;
using DAL;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        public void AccountSaving(AccountMaster accountmaster)
        {
            using (var db = new ApplicationDbContext())
            {
                using (var dbContextTransaction = db.Database.BeginTransaction())
                {
                    try
                    {



                        // The raw SqlTransaction is taken from the EF transaction so the ADO-based
                        // AccountDAL and PartyDAL calls below join the same transaction as the
                        // context's own SaveChanges.
                        System.Data.SqlClient.SqlTransaction SQLTrans = db.Database.CurrentTransaction.UnderlyingTransaction as System.Data.SqlClient.SqlTransaction;


                        ChildAccount ca = new ChildAccount();



                        Voucher V = new Voucher();

                        string UserId = User.Identity.GetUserId();
                        // The branch comes from the logged-in user's row, so the new account is
                        // stamped with the creator's branch.
                        var BranchId = db.Users.Where(a => a.Id == UserId).Select(b => b.BranchId).SingleOrDefault();
                        accountmaster.UserId = UserId;
                        accountmaster.BranchId = BranchId;
                        accountmaster.ShopId = 100001;

                        accountmaster.Type = ca.TypeName;
                        var defaultSoftwareValue = this.db.SoftwareSettings.OrderByDescending(a => a.Id).FirstOrDefault();


                        // An update flag of 0 means insert, and any other value means edit an
                        // existing account.
                        if (accountmaster.update == 0)
                        {
                            // Single quotes in the mobile number are doubled before being
                            // embedded, so 12'3 becomes 12''3, and a null number is treated as
                            // empty. Accounts with an empty mobile are excluded, so blank numbers
                            // never count as duplicates.
                            var IsExist = ac.isExist("select * from AccountMasters where MobileNo= '" + (accountmaster.MobileNo ?? "").Replace("'", "''") + "' and MobileNo != ''");

                            if (IsExist == false)
                            {
                                // The returned child code links the account master to the ledger
                                // entry created under the chosen account type's head code.
                                accountmaster.ChildCode = new AccountDAL().CreateAccount(accountmaster.AccountTypes.HeadCode, accountmaster.AccountTypes.Name, accountmaster.Name, accountmaster.AccountTypes.AccountTypeId, accountmaster.ShopId, 0, 0, SQLTrans.Connection, SQLTrans, BranchId, UserId);



                                ca = new AccountDAL().GetChildByCode(accountmaster.ChildCode, SQLTrans.Connection, SQLTrans);
                                if (ca != null)
                                {

                                    new PartyDAL().AddParty(accountmaster, SQLTrans);



                                    // Commit happens only when the new child account can be read
                                    // back. Otherwise the transaction is disposed uncommitted.
                                    dbContextTransaction.Commit();

                                }


                                // The id is read as the highest AccountMasterId in the table,
                                // after the commit or non-commit above.
                                accountmaster.AccountMasterId = db.AccountMasters.OrderByDescending(a => a.AccountMasterId).Select(a => a.AccountMasterId).FirstOrDefault();
                            }
                            else
                            {
                                dbContextTransaction.Rollback();

                            }

                        }
                        else
                        {
                            // Excluding the account's own id lets an account keep its current
                            // mobile number without being reported as its own duplicate.
                            var IsExist = ac.isExist("select * from AccountMasters where MobileNo= '" + (accountmaster.MobileNo ?? "").Replace("'", "''") + "' and MobileNo != '' and AccountMasterId!=" + accountmaster.AccountMasterId.ToString());

                            if (IsExist == false)
                            {

                                ca = new AccountDAL().GetChildByCode(accountmaster.ChildCode, SQLTrans.Connection, SQLTrans);

                                if (ca != null)
                                {

                                    new PartyDAL().updateParty(accountmaster, SQLTrans);

                                    var ch = db.ChildAccounts.Where(a => a.ChildCode == ca.ChildCode).SingleOrDefault();
                                    ch.ChildName = accountmaster.Name;
                                    // Attaching and flagging only ChildName makes SaveChanges
                                    // write that one column of the ledger child row.
                                    db.ChildAccounts.Attach(ch);
                                    db.Entry(ch).Property(x => x.ChildName).IsModified = true;

                                    db.SaveChanges();
                                    dbContextTransaction.Commit();
                                }
                            }
                            else
                            {
                                dbContextTransaction.Rollback();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown unchanged. Leaving the using blocks disposes
                        // the transaction, so uncommitted work is not kept.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// mesg is set only when the send raises an SmtpException and is otherwise left as the
        /// caller passed it. Other errors, such as a malformed mailTo, propagate to the caller.
        /// </summary>
        public void SendEmails(String sFile, string mailTo, string subject, string body, ref string mesg)
        {


            SmtpClient client = new SmtpClient("smtp.gmail.com");

            client.Port = 587;
            client.Credentials = new NetworkCredential(DALHelper.EmailFrom, DALHelper.Password);
            client.EnableSsl = true;

            MailMessage mailMsg = new MailMessage();
            mailMsg.From = new MailAddress(DALHelper.EmailFrom);

            mailMsg.Subject = subject;

            mailMsg.Body = body;


            mailMsg.IsBodyHtml = true;


            mailMsg.To.Add(mailTo);

            mailMsg.Bcc.Add(DALHelper.OwnerEmail);

            try
            {
                client.Send(mailMsg);
            }
            catch (SmtpException exc)
            {
                mesg = (exc.Message);
            }
        }


        public void SendEmailWithPics(String sFile, string mailTo, string subject, AlternateView body, ref string mesg)
        {


            // Host, port and SSL come from app settings, falling back to the values used by
            // SendEmails. A non-numeric SmtpPort makes int.Parse throw.
            SmtpClient client = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["SmtpHost"] ?? "smtp.gmail.com");

            client.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"] ?? "587");
            client.Credentials = new NetworkCredential(DALHelper.EmailFrom, DALHelper.Password);
            // Any SmtpSsl value other than exactly "false", including a missing setting, enables
            // SSL.
            client.EnableSsl = System.Configuration.ConfigurationManager.AppSettings["SmtpSsl"] != "false";

            MailMessage mailMsg = new MailMessage();
            mailMsg.From = new MailAddress(DALHelper.EmailFrom);

            mailMsg.Subject = subject;

            // The body arrives as a prepared AlternateView, which can carry linked resources such
            // as inline pictures.
            mailMsg.AlternateViews.Add(body);




            mailMsg.To.Add(mailTo);

            mailMsg.Bcc.Add(DALHelper.OwnerEmail);

            try
            {
                client.Send(mailMsg);
            }
            catch (SmtpException exc)
            {
                mesg = (exc.Message);
            }

        }

        public bool ValidateEmail(string sEmail)
        {
            System.Text.RegularExpressions.Regex rEmail = new System.Text.RegularExpressions.Regex(
            @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");

            System.Text.RegularExpressions.Match Match = rEmail.Match(sEmail);

            if (Match.Success && Match.Value.Equals(sEmail))
                return true;
            else
                return false;
        }

    }
}
