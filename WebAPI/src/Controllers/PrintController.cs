/*
 * Builds printable purchase, sale and order bills for MVC views. Each action fetches one header
 * record by its number through the shared context. It then attaches the matching child account,
 * account master and detail lines, and passes the filled entity, or null when nothing matches, to
 * its view. Sales and orders also load the salesman's account and, for each line, stones and
 * images. Their cash total is spelled out by NumberToWord, a recursive converter using crore and
 * lakh grouping.
 */
using BusinesEntities;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class PrintController : Controller
    {
        /// <summary>
        /// One context per controller instance, used by every query of the running action.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        public ActionResult PurchaseBill(int id)
        {
            var purchase = new Purchase();
            // SingleOrDefault replaces the new Purchase, so the view gets null when no purchase
            // has this number, and it throws if several do.
            purchase = db.Purchases.SingleOrDefault(a => a.PurchaseNo == id);
            if (purchase != null)
            {
                // The child account and the account master are both found by matching ChildCode to
                // the purchase's AccountNo.
                purchase.ChildAccounts = db.ChildAccounts.SingleOrDefault(a => a.ChildCode == purchase.AccountNo);
                purchase.AccountMasters = db.AccountMasters.SingleOrDefault(a => a.ChildCode == purchase.AccountNo);
                // Detail lines link by the internal PurchaseId, not by the PurchaseNo used in the
                // lookup.
                purchase.PurcahseDetails = db.PurchaseDetails.Where(a => a.PurchaseId == purchase.PurchaseId).ToList();
            }
            return View(purchase);
        }

        public ActionResult SaleBill(int id)
        {
            var sale = new Sale();
            // Only sales whose Status is "Available" are printed; any other sale yields a null
            // model.
            sale = db.Sales.SingleOrDefault(a => a.SaleNo == id && a.Status == "Available");
            if (sale != null)
            {
                // The cash amount is converted to int before spelling, so no fractional part
                // appears in the words.
                sale.AmountInWords = NumberToWord(Convert.ToInt32(sale.BillinCash));
                sale.ChildAccounts = db.ChildAccounts.SingleOrDefault(a => a.ChildCode == sale.AccountNo);
                sale.AccountMasters = db.AccountMasters.SingleOrDefault(a => a.ChildCode == sale.AccountNo);
                sale.SalesMenAccount = db.ChildAccounts.SingleOrDefault(a => a.ChildCode == sale.SaleMenChildCode);
                
                // The salesman's account master is loaded only when that account exists, which
                // avoids a null dereference.
                if (sale.SalesMenAccount != null)
                {
                    sale.SalesMenAccount.AccountMasters = db.AccountMasters.SingleOrDefault(a => a.ChildCode == sale.SaleMenChildCode);
                }
                // Lines are sorted by UniqueId for a stable print order, and each line then gets
                // its stones and images by TagNo, one query pair per line.
                sale.SalesDetails = db.SalesDetails.Where(a => a.SalesNo == sale.SalesNo).OrderBy(b=>b.UniqueId).ToList();
                foreach (var item in sale.SalesDetails)
                {
                    item.SalesStoneDetails = db.SalesStoneDetails.Where(a => a.TagNo == item.TagNo).ToList();
                    item.Images = db.Images.Where(a => a.TagNo == item.TagNo).ToList();
                }
            }
            return View(sale);
        }


        public ActionResult OrderBill(int id)
        {
            var order = new Order();
            order = db.Orders.SingleOrDefault(a => a.OrderNo == id);
            if (order != null)
            {
                order.AmountInWords = NumberToWord(Convert.ToInt32(order.BillInCash));
                order.ChildAccounts = db.ChildAccounts.SingleOrDefault(a => a.ChildCode == order.AccountNo);
                order.AccountMasters = db.AccountMasters.SingleOrDefault(a => a.ChildCode == order.AccountNo);
                order.SalesMenAccount = db.ChildAccounts.SingleOrDefault(a => a.ChildCode == order.SaleMenChildCode);

                if (order.SalesMenAccount != null)
                {
                    order.SalesMenAccount.AccountMasters = db.AccountMasters.SingleOrDefault(a => a.ChildCode == order.SaleMenChildCode);
                }
                // Same shape as SaleBill, but lines link by OrdersNo and sort by LineItemId, and
                // the order lookup has no status filter.
                order.OrderDetails = db.OrderDetails.Where(a => a.OrdersNo == order.OrdersNo).OrderBy(b => b.LineItemId).ToList();
                foreach (var item in order.OrderDetails)
                {
                    // Order stones and images keep the line's LineItemId in their TagNo field.
                    item.OrderStoneDetails = db.OrderStoneDetails.Where(a => a.TagNo == item.LineItemId).ToList();
                    item.OrderImages = db.OrderImages.Where(a => a.TagNo == item.LineItemId).ToList();
                }
            }
            return View(order);
        }
        /// <summary>
        /// Writes each sample value and its words, separated by a tab, to the console; the samples
        /// include zero, a negative, teen and tens boundaries, and every grouping level.
        /// </summary>
        public void test()
        {
            string sNumber = "";
            int[] iNumbers = new int[] { -1, 0, 5, 10, 15, 19, 20, 21, 25, 33, 49, 50, 72, 99, 100, 101, 117, 199, 200, 214, 517, 589, 999, 5700, 1000, 1010, 1018, 1200, 9890, 10119, 13535, 57019, 99999, 100000, 100001, 1900001, 19000010, 1111111111, 59899999 };
            for (int i = 0; i < iNumbers.Count(); i++)
            {
                int iNum = iNumbers[i];
                sNumber = NumberToWord(iNum);
                Console.WriteLine(iNum + "\t" + sNumber);
            }
        }



        /// <summary>
        /// Spells a non-negative int in words with crore and lakh grouping; the result ends with a
        /// trailing space.
        /// </summary>
        private static string NumberToWord(int num)
        {

            //if Input is 0
            if (num == 0)
            {
                return "Zero";
            }

            //If negative entered
            if (num < 0)
            {
                return "Not supported";
            }

            String word = "";
            String[] numbers = new String[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
            String[] Tenths = new String[] { "Twenty", "Thirty", "Fourty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

            // The number is split from the top down: crores (10,000,000), lakhs (100,000),
            // thousands, hundreds, then tens, so 57019 gives thousand 57 and leaves num 19.
            int crore = 0, lakh = 0, thousand = 0, hundred = 0, tenth = 0, last = 0;
            crore = num / 10000000;
            num = num - (crore * 10000000);
            lakh = num / 100000;
            num = num - (lakh * 100000);
            thousand = num / 1000;
            num = num - (thousand * 1000);
            hundred = num / 100;
            num = num - (hundred * 100);
            // Values 1 to 19 each have their own word, so tens are split off only above 19, and 19
            // stays in last.
            if (num > 19)
            {
                tenth = num / 10;
                num = num - (tenth * 10);
            }
            last = num;

            if (crore > 0)
            {
                // Group counts above 19 are spelled by recursion, whose result already ends in a
                // space, so "Crore " has none before it; 57019 becomes "Fifty Seven " + "Thousand
                // " + "Nineteen ".
                if (crore > 19)
                {
                    word = word + NumberToWord(crore) + "Crore ";
                }
                else
                    word = word + numbers[crore - 1] + " Crore ";
            }
            if (lakh > 0)
            {
                if (lakh > 19)
                {
                    word = word + NumberToWord(lakh) + "Lakh ";
                }
                else
                    word = word + numbers[lakh - 1] + " Lakh ";
            }
            if (thousand > 0)
            {
                if (thousand > 19)
                {
                    word = word + NumberToWord(thousand) + "Thousand ";
                }
                else
                    word = word + numbers[thousand - 1] + " Thousand ";
            }
            if (hundred > 0)
            {
                word = word + numbers[hundred - 1] + " Hundred ";
            }
            if (tenth > 0)
            {
                // tenth is at least 2 here, so index tenth - 2 maps 2 to "Twenty".
                word = word + Tenths[tenth - 2] + " ";
            }
            if (last > 0)
            {
                word = word + numbers[last - 1] + " ";
            }
            return word;
        }

    }
}
