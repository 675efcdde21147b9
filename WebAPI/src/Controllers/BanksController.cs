/*
 * Lists, deletes and saves banks through authorized Web API routes, all backed by one Entity
 * Framework context created with the controller. Bank names are upper-cased before both the
 * duplicate check and storage. Delete and save outcomes come back as status strings in a 200
 * response rather than as distinct HTTP codes.
 */
namespace WebAPI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Description;
    using WebAPI.Models;

    [Authorize]
    public class BanksController : ApiController
    {
        private readonly ApplicationDbContext db = new ApplicationDbContext();
        private DAL.AccountDAL ac = new DAL.AccountDAL();

        [Authorize]
        [HttpGet]
        [Route("api/Banks/getBanks")]
        public HttpResponseMessage BankName()
        {
            List<BusinesEntities.Bank> Bank = db.Banks.Where(c => c.IsActive == true).ToList();
            foreach (var item in Bank)
            {
                // Selecting BankId yields the bank's own id when any holder references it and 0
                // otherwise, so isItemUsed marks banks that have holders.
                var usedChild = db.BankAccountHolders.Where(a => a.BankId == item.BankId).Select(b => b.BankId).FirstOrDefault();
                if(usedChild!=null)
                {
                    if(usedChild!=0)
                    {
                        item.isItemUsed = true;
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK, Bank);
        }

        [Authorize]
        [HttpDelete]
        [Route("api/banks/delete")]
        public IHttpActionResult DeleteBank(int id)
        {
            // An unknown id gives 404; an exception during the delete reports Invalid with status
            // 200.
            BusinesEntities.Bank objBank = db.Banks.Find(id);
            if (objBank == null)
            {
                return NotFound();
            }
            try
            { 
                db.Banks.Remove(objBank);
                db.SaveChanges();
               
                
            }
            catch(Exception ex)
            {
                return Ok("Invalid");
            }
            return Ok("Successfull");
        }

        [Authorize]
        [HttpPost]
        [Route("api/banks/add")]
        public IHttpActionResult AddBanks(BusinesEntities.Bank objBank)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            if (objBank != null)
            {
                // Checks all banks, active or not, against the upper-cased name, so "abc" and
                // "ABC" count as the same bank.
                bool isDupliactecName = ac.isExist("select * from Banks where BankName= '" + objBank.BankName.ToUpper().Replace("'", "''") + "'");

                // A negative update value selects the edit path; otherwise a new bank is added.
                if (objBank.update > -1)
                {
                    if (!isDupliactecName)
                    {
                        objBank.BankName = objBank.BankName.ToUpper();
                        objBank.IsActive = true;
                        objBank.CreatedOn = DateTime.UtcNow.AddHours(5);
                        db.Banks.Add(objBank);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }

                    else
                        return Ok("duplicate");

                }

                else
                {
                    // Editing passes when this id already has the name or when no bank has it; the
                    // whole posted entity is then written back as modified.
                    if (ac.isExist("select * from Banks where BankName= '" + objBank.BankName.ToUpper().Replace("'", "''") + "' and BankId= " + objBank.BankId.ToString()) || !(isDupliactecName))
                    {
                        objBank.IsActive = true;
                        objBank.CreatedOn = DateTime.UtcNow.AddHours(5);
                        objBank.BankName = objBank.BankName.ToUpper();
                        db.Entry(objBank).State = EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    else
                        return Ok("duplicate");
                }
            }
            else
                return Ok("Invalid");
        }
    }
}
