/*
 * Handles an anonymous online-order post. It finds or creates the customer account from the posted
 * user data, records a pending sale with its item and stone detail rows, marks each matched stock
 * tag as sold, writes a cash payment row and ledger vouchers, then emails an order booking. The
 * customer step runs before any transaction. The sale, stock, payment and voucher rows are saved
 * through one ApplicationDbContext inside a serializable transaction that is committed after the
 * last SaveChanges, and an exception inside its try rolls it back and returns 500. Header totals
 * are summed from the whole posted stock list, while detail rows are made only for tags whose
 * stored stock row matches.
 */
using AutoMapper;
using BusinesEntities;
using WebAPI.Models;
using DAL;
using ElvaLio.Common.Businesslayer;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Web;
using System.Web.Http;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {

        ///////////////////////////////////////////////////////////////////eSale Transaction/////////////////////////////////////////////////
        [AllowAnonymous]
        [HttpPost]
        [Route("api/sale/e-Sales")]
        public HttpResponseMessage eSales(dynamic stk)
        {


            // The DefaultConnection string from the config file opens a SqlConnection that wraps
            // the rest of the method; the sale itself is written through ApplicationDbContext
            // below.
            string retid = System.Configuration.ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

            var DeliveryData = stk.DeliveryData;



            using (SqlConnection con2 = new SqlConnection(retid))
            {
            con2.Open();

            // After the loop, account and mobile hold the values of the last UserData entry;
            // account is read afterwards without a null check, so at least one entry is required.
            AccountMaster account = null;
            string mobile = "";
            foreach (var c in stk.UserData)
            {
                string PhoneNo = c.PhoneNo;
                // Existing customers are matched on MobileNo against the posted PhoneNo;
                // FirstOrDefault takes the first match when several share the number.
                account = db.AccountMasters.Where(a => a.MobileNo == PhoneNo).FirstOrDefault();
                // Despite its name, mobile takes the posted Email and is later passed as the
                // second argument of SendEmailWithPics.
                mobile = c.Email;
                if (account == null)
                {
                    // A new customer gets fixed account type, country and city objects plus the
                    // posted name, contact and address fields; Address2 goes to Street and City to
                    // House.
                    AccountMaster w = new AccountMaster
                    {
                        Name = c.FirstName,
                        LastName = c.LastName,
                        MobileNo = c.PhoneNo,
                        Email = c.Email,
                        Address = c.Address,
                        Street = c.Address2,
                        House = c.City,
                        PhoneNo = "",
                        Reference = "",
                        ChildCode="",
                        Block="",
                         Near="",
                        CuranceyId=0,
                        AccountMasterId = 0,

                        AccountTypes = new AccountType
                        {

                            HeadCode = 1,
                            Name = "Customer",
                            CreatedOn = DateTime.Now
                        },
                        Country = new Country
                        {
                            id = 1,
                            Name = "Pakistan",
                            CountryCode="92",
                            CreatedOn = DateTime.Now
                        },
                        City=new City
                        {
                            CityId=1,
                            CityName="FSd",
                            StateId=12,
                            CreatedOn=DateTime.Now

                        },
                        update = 0


                    };


                    account = w;
                    
                }


                // AccountSaving runs for found and new accounts alike, outside any transaction; if
                // it throws, the method returns 500 before any sale rows are written.
                try
                {

                    AccountSaving(account);

                }
                catch (Exception ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new Msg<string>("something wrong to create customer"));
                }


            }

            // The child account is built in memory from the last account and reaches the database
            // only through the sale header's ChildAccounts navigation when the header is added.
            ChildAccount childAccount = new ChildAccount
            {

                ChildName = account.Name,
                Address = account.Address,
                ChildAccountId = 1,
                OpeningCash = 1,
                OpeningGold = 1,
                Status = "Available",
                HeadCode = 1,
                ParentCode = "1-001",
                AccountTypeId = account.AccountTypeId,
                TypeName = account.Type,
                Description = "",
                Deletedon = null,
                IsActive = true,
                CreatedOn = DateTime.Now,
                Balance = 0,

                BranchId = 1,
                ChildCode = account.ChildCode,

                Date = DateTime.Now,
                GroupCode = "",

                OpCash = 0,

                OpGold = 0,
                SubGroupCode = "",

                UserId = account.UserId,

                VNO = "",
                AccountMasters = account,


            };



            List<Stock> itemout = new List<Stock>();
            // The posted Stock array becomes Stock objects; these drive the header totals and the
            // detail values, while each stored row is read separately by TagNo.
            itemout = ((JArray)stk.Stock).ToObject<List<Stock>>();
            using (ApplicationDbContext cnt = new ApplicationDbContext())
            {
                // Serializable isolation holds the ranges read by the max-plus-one numbering for
                // SaleNo and PaymentId until commit or rollback.
                using (var tran = cnt.Database.BeginTransaction(IsolationLevel.Serializable))
                {
                    List<string> TagString = new List<string>();
                    // The raw SqlTransaction behind cnt's transaction is what every VoucherEntry
                    // call below receives as its transaction argument.
                    SqlTransaction currentTransaction = cnt.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    // Every order is booked under the fixed user shopuser01, whose BranchId and Id
                    // stamp the header, stone rows and payment; if no such user exists, the first
                    // use of users throws inside the try and the order rolls back with 500, while
                    // two matching users make SingleOrDefault throw before the try.
                    ApplicationUser users = cnt.Users.Where(a => a.UserName == "shopuser01").SingleOrDefault();
                    try
                    {
                        Sale saleheader = new Sale
                        {
                            BranchId=users.BranchId,

                            ChildAccounts=childAccount,

                            SalesDate=DateTime.Now




                        };

                        // CreatedOn is UTC shifted by five hours, while SalesDate uses server
                        // local time.
                        saleheader.CreatedOn = DateTime.UtcNow.AddHours(5);
                        // + binds tighter than ??, so this is (1 + max) ?? 1: with a highest
                        // SaleNo of 41 the new one is 42, and with no sales the null max yields 1.
                        saleheader.SaleNo = 1+ cnt.Sales.Max(u => (int?)u.SaleNo)?? 1;
                        saleheader.OrderNo = 0;
                        saleheader.AccountNo = saleheader.ChildAccounts.ChildCode;
                        saleheader.AccName = saleheader.ChildAccounts.ChildName;
                        saleheader.SaleMenChildCode = "";
                        saleheader.AccountMasterId = saleheader.ChildAccounts.AccountMasters.AccountMasterId;
                        saleheader.UserId = users.Id;
                        saleheader.BillNo = null;
                        saleheader.Status = "Pending";
                        saleheader.Description = "";
                        saleheader.PaymentUnit = "Cash";

                        // Totals sum every posted item, including tags skipped later because no
                        // matching stock row is found.
                        saleheader.TotalQty = itemout.Sum(a => a.Qty);
                        saleheader.TotalStonePrice = 0;
                        saleheader.TotalWeight = itemout.Sum(a => a.NetWeight);
                        saleheader.TotalPureWeight = itemout.Sum(a => a.PureWeight);
                        saleheader.TotalSaleTotalWeight = itemout.Sum(a => a.NetWeight);
                        saleheader.TotalSilverWeight = 0;
                        saleheader.TotalSaleSilverWeight = 0;
                        saleheader.vat = 0;
                        saleheader.Extra = "";
                        saleheader.GoldPrice = itemout.Sum(a => a.ItemPrice);
                        saleheader.TotalMaking = itemout.Sum(a => a.TotalMaking);
                        // The price comes from the posted NetPrice, not from the items; the cash
                        // fields below repeat it and every balance and discount is zero, so the
                        // sale is booked as paid in full in cash.
                        saleheader.TotalPrice = Convert.ToDecimal(Convert.ToDecimal(stk.NetPrice));
                        saleheader.BillinGold = itemout.Sum(a => a.NetWeight);
                        saleheader.SaleBillinGold = itemout.Sum(a => a.NetWeight);
                        saleheader.BillinCash = saleheader.TotalPrice;
                        saleheader.SaleBillinCash = saleheader.TotalPrice;
                        saleheader.ReturnBillinCash = 0;
                        saleheader.GoldPayment = 0;
                        saleheader.CashPayment = saleheader.TotalPrice;
                        saleheader.GoldReceive = 0;
                        saleheader.CashReceive = saleheader.TotalPrice;
                        saleheader.RemainingGoldBalance = 0;
                        saleheader.RemainingCashBalance = 0;
                        saleheader.GoldBalance = 0;
                        saleheader.CashBalance = 0;
                        saleheader.GoldDiscount = 0;
                        saleheader.DiscountPerc = 0;
                        saleheader.Discount = 0;
                        saleheader.PreviousCash = 0;
                        saleheader.PreviousGold = 0;
                        saleheader.RTWeight = 0;
                        saleheader.RSWeight = 0;

                        // The header is saved before the details are built, and each detail then
                        // copies saleheader.SalesNo from it.
                        cnt.Sales.Add(saleheader);
                        cnt.SaveChanges();

                        saleheader.SalesDetails = new List<SalesDetail>();
                        foreach (var item in itemout)
                        {
                            
                            SalesDetail s = new SalesDetail();
                            Stock st = new Stock();
                            // Only a stock row whose status is Available or SoldOut matches; any
                            // other status, or an unknown tag, leaves the item out of the details
                            // with no error.
                            st = db.Stocks.Where(a => a.TagNo == item.TagNo).Where(a => a.Status == "Available" | a.Status == "SoldOut").FirstOrDefault();

                            if (st!=null)
                            {
                                st.Status = "SoldOut";
                                st.SaleDate = DateTime.Now;

                                // AutoMapper copies same-named members from the posted item, not
                                // from the stored row st; a new mapper configuration is built for
                                // each item.
                                s = new MapperConfiguration(cfg =>
                                {
                                    cfg.CreateMap<Stock, SalesDetail>();

                                }).CreateMapper().Map<SalesDetail>(item);
                                s.SaleType = "e-Sale";
                                s.SalesNo = saleheader.SalesNo;
                                s.CreatedOn = saleheader.SalesDate;
                                s.Status = "Available";

                                s.ItemSize = item.ItemSize;
                                s.Qty = item.Qty;
                                // Silver items use SilverSalePrice as the item price, all others
                                // ItemPrice.
                                s.ItemPrice = item.ItemType == "Silver" ? item.SilverSalePrice : item.ItemPrice;
                                s.MakingType = item.ItemPriceD;
                                // Integer division drops the price to whole thousands: 12,345.67
                                // becomes 12345, then 12, then 12000, and TotalPrice adds
                                // TotalMaking to that.
                                int customprice = ((int)s.ItemPrice) / 1000 * 1000;
                                s.TotalPrice = customprice + item.TotalMaking;

                                // The stored row, now SoldOut with a sale date, is written through
                                // cnt and saved per item inside the transaction.
                                cnt.Stocks.AddOrUpdate(st);
                                cnt.SaveChanges();

                                saleheader.SalesDetails.Add(s);

                            }
                        }

                        // Details are saved in one batch after all stock updates.
                        cnt.SalesDetails.AddRange(saleheader.SalesDetails);

                        cnt.SaveChanges();
                        List<SalesStoneDetail> pl = new List<SalesStoneDetail>();

                        foreach (var item in saleheader.SalesDetails)
                        {
                            // A null stone list is replaced by an empty one so Count can be read;
                            // stone rows come only from stones already on the mapped detail.
                            if (item.SalesStoneDetails == null)
                            {
                                item.SalesStoneDetails = new List<SalesStoneDetail>();
                            }
                            if (item.SalesStoneDetails.Count > 0)
                            {
                                foreach (var a in item.SalesStoneDetails)
                                {


                                    // Missing color, cut or clarity objects are replaced by new
                                    // empty ones, so their ids fall back to a new object's default
                                    // instead of throwing.
                                    if (a.StoneColor == null)
                                    {
                                        a.StoneColor = new StoneColor();
                                    }
                                    if (a.StoneCut == null)
                                    {
                                        a.StoneCut = new StoneCut();
                                    }
                                    if (a.StoneClearity == null)
                                    {
                                        a.StoneClearity = new StoneClearity();
                                    }

                                    // Each stone row is rebuilt from the ids of its related
                                    // objects and stamped with the header's SalesNo, the user's
                                    // branch and id, and the detail's TagNo.
                                    pl.Add(new SalesStoneDetail
                                    {
                                        SalesNo = saleheader.SalesNo,
                                        BranchId = users.BranchId,
                                        UserId = users.Id,
                                        TagNo = item.TagNo,
                                        StoneTypeId = a.StonesType.StoneTypeId,
                                        StoneId = a.StonesName.StoneId,
                                        StoneWeight = (a.StoneWeight),
                                        Qty = a.Qty,
                                        Rate = a.Rate,
                                        Price = a.Price,
                                        SalePrice = a.SalePrice,
                                        ColorId = a.StoneColor.ColorId,
                                        CutId = a.StoneCut.CutId,
                                        ClearityId = a.StoneClearity.ClearityId,




                                    });

                                }
                            }
                        }
                        // This save runs even when pl is empty.
                        cnt.SalesStoneDetails.AddRange(pl);
                        cnt.SaveChanges();


                        ///////////////////////////////////Currency Save/////////////////////////////////////

                        CurrencyDetail pay = new CurrencyDetail();

                        // A payment row is written only when CashReceive is positive; pay itself
                        // is created either way.
                        if (saleheader.CashReceive > 0)

                        {
                            // Same (1 + max) ?? 1 numbering as SaleNo, over CurrencyDetails.
                            pay.PaymentId = 1+cnt.CurrencyDetails.Max(u => (int?)u.PaymentId)??1;
                            pay.PaymentType = "Cash";
                            pay.ConvertType = "Cash";
                            pay.CurrencyRate = 1;
                            // GoldRate stores, as text, the K24 value of the row with the latest
                            // RateDate.
                            pay.GoldRate = db.GoldRates.OrderByDescending(a => a.RateDate).Select(a => a.K24).FirstOrDefault().ToString();
                            pay.Net = saleheader.TotalPrice;
                            pay.Date = saleheader.SalesDate;
                            pay.Amount = saleheader.TotalPrice;
                            pay.TransactionId = saleheader.SaleNo;
                            pay.FormType = "e-Sale";
                            pay.Description = "E-Commerce ";
                            pay.MasterType = "";
                            pay.Status = "Deleted";
                            pay.Vno = "e-SAV";
                            pay.BranchId = users.BranchId;
                            pay.UserId = users.Id;

                            cnt.CurrencyDetails.Add(pay);
                            cnt.SaveChanges();

                        }




                        // Two CASH vouchers for the billed cash: one with no account code and type
                        // 2, one against the child account's code with type 1.
                        if (saleheader.SaleBillinCash > 0)

                        {
                            VoucherEntry("CASH", "e-SAV", saleheader.SaleNo, saleheader, "Paid",null, saleheader.SaleBillinCash, 2, null, currentTransaction, saleheader.BranchId, saleheader.UserId);
                            VoucherEntry("CASH", "e-SAV", saleheader.SaleNo, saleheader, "Paid",childAccount.ChildCode, saleheader.SaleBillinCash, 1, null, currentTransaction, saleheader.BranchId, saleheader.UserId);


                        }
                        // pay is never null here, so this Received voucher always runs; it calls
                        // ToUpper on PaymentType and uses Vno and Net, which are only set when
                        // CashReceive was positive.
                        if ((pay != null))
                        {
                            var cashrecval = pay;
                            VoucherEntry(cashrecval.PaymentType.ToUpper(), cashrecval.Vno, saleheader.SaleNo, saleheader, "Received",childAccount.ChildCode, cashrecval.Net, 4, cashrecval, currentTransaction, saleheader.BranchId, saleheader.UserId);
                        }

                        // Voucher rows in the controller's VouchersEntryList are added to cnt and
                        // saved only when the list is not empty.
                        if (VouchersEntryList.Count > 0)
                        {
                            cnt.Vouchers.AddRange(VouchersEntryList);
                            cnt.SaveChanges();
                        }


                        // Commit follows the last SaveChanges, so the email below is sent only
                        // after the data is committed.
                        tran.Commit();

                        string CustomerMail = "";


                        // OrderNo is set after commit and no SaveChanges follows in this method,
                        // so this value only reaches the email built next.
                        saleheader.OrderNo = saleheader.SaleNo;
                        // The email content is built from the saved details, the header and the
                        // posted DeliveryData; CustomerMail is passed by ref.
                        SendEmailWithPics("", mobile, "Order Booking", GetHtmlEmailWithImages("", saleheader.SalesDetails, saleheader, stk.DeliveryData), ref CustomerMail);

                        // Success returns status 200 with the new SaleNo.
                        return Request.CreateResponse(HttpStatusCode.OK, new Rdata<string, int>("Success",saleheader.SaleNo));






                    }

                    catch (Exception ex)
                    {
                        // An exception inside the try rolls back the sale, stock, payment and
                        // voucher writes made through cnt and returns a generic 500 message.
                        tran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Msg<string>("something wrong to process order"));

                    }
                }
            }
            }


        }
    }
}
