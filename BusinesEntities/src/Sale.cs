/*
 * Holds one sale header: keys and bill identifiers, many cash, gold and weight amounts, account,
 * branch and user references, and members outside the database mapping for joined accounts, lines
 * and print data. Its one behavior, salesDetailsSingleForPrint, walks the attached SalesDetails
 * and writes derived stone, diamond, beads, total, image and index values into each line in place.
 * The salesDetailsSinglePrint property reruns it on every read. Amounts such as NetPrice or
 * TotalQty are not derived here and hold whatever callers assign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class Sale
    {
        /// <summary>
        /// SalesNo, not SaleNo, is the primary key; SaleNo is an ordinary int column with no
        /// uniqueness declared here.
        /// </summary>
        [Key]
        public int SalesNo { get; set; }

        public int SaleNo { get; set; }

        public DateTime SalesDate { get; set; }
        public string BillNo { get; set; }

        /// <summary>
        /// NotMapped members like this one are left out of the database mapping, so after a query
        /// they hold defaults until code assigns them.
        /// </summary>
        [NotMapped]
        public string AccName { get; set; }


        [DecimalPrecision(18, 3)]
        public decimal NetPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillinGold { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal SaleBillinGold { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillinCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal SaleBillinCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReturnBillinCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldPayment { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashPayment { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashReceive { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldReceive { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RemainingCashBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RemainingGoldBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal DiscountPerc { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldDiscount { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashBalance { get; set; }

        public string Status { get; set; }

        public DateTime? CreatedOn { get; set; }

        public string AccountNo { get; set; }

        public string SaleMenChildCode { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalQty { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PreviousCash { get; set; }

        public string PaymentUnit { get; set; }

        public string Description { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPureWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalSaleTotalWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalSilverWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalSaleSilverWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }


        [DecimalPrecision(18, 3)]
        public decimal GoldPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }


        [DecimalPrecision(18, 3)]
        public decimal TotalStonePrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal vat { get; set; }


        public string Extra { get; set; }


        public decimal PreviousGold { get; set; }

        public int AccountMasterId { get; set; }


        public int OrderNo { get; set; }

        public int BranchId { get; set; }

        public string UserId { get; set; }

        [NotMapped]
        public int Update { get; set; } 
        
        [NotMapped]
        public decimal? RTWeight { get; set; }

        [NotMapped]
        public decimal? RSWeight { get; set; }

        [NotMapped]
        public string AmountInWords { get; set; }

        [NotMapped]
        public virtual ChildAccount ChildAccounts { get; set; }

        [NotMapped]
        public virtual ChildAccount SalesMenAccount { get; set; }

        [NotMapped]
        public virtual AccountMaster AccountMasters { get; set; }

        /// <summary>
        /// SalesDetails is the only line collection the print routine reads; SalesDetails1 is
        /// separate and is ignored there.
        /// </summary>
        [NotMapped]
        public virtual List<SalesDetail> SalesDetails { get; set; }

        [NotMapped]
        public virtual ICollection<SalesDetail> SalesDetails1 { get; set; }

        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }

        /// <summary>
        /// There is no backing field: each read calls salesDetailsSingleForPrint again, so every
        /// access recomputes and rewrites the derived fields of the attached lines.
        /// </summary>
        [NotMapped]
        public IList<SalesDetail> salesDetailsSinglePrint
        {
            get => salesDetailsSingleForPrint();
        }
   

        /// <summary>
        /// Returns the SalesDetails list itself, not a copy, after changing each line in place, so
        /// anyone holding those SalesDetail objects sees the new values; a null or empty
        /// SalesDetails yields a new empty list.
        /// </summary>
        public List<SalesDetail> salesDetailsSingleForPrint()
        {


            List<SalesDetail> salesDetails = new List<SalesDetail>();
            if (SalesDetails != null && SalesDetails.Count > 0)
            {
                salesDetails = SalesDetails;

                int i = 0;
                foreach (SalesDetail item in salesDetails)
                {

                    // A line with no stone collection keeps its previous three stone prices, which
                    // are 0 on a freshly loaded line since they are not mapped.
                    if (item.SalesStoneDetails != null)
                    {
                        // Type ids 1, 2 and 3 feed StonePrice, DiamondPrice and BeedsPrice,
                        // counting only stones whose TagNo equals the line's TagNo; Sum over
                        // decimal? yields 0 when nothing matches.
                        item.StonePrice = item.SalesStoneDetails.Where(a => a.StoneTypeId == 1 && a.TagNo == item.TagNo).Select(b => (decimal?)b.Price).Sum().GetValueOrDefault();
                        item.DiamondPrice = item.SalesStoneDetails.Where(a => a.StoneTypeId == 2 && a.TagNo == item.TagNo).Select(b => (decimal?)b.Price).Sum().GetValueOrDefault();
                        item.BeedsPrice = item.SalesStoneDetails.Where(a => a.StoneTypeId == 3 && a.TagNo == item.TagNo).Select(b => (decimal?)b.Price).Sum().GetValueOrDefault();



                    }
                    // Example: TotalPrice 1000, type-1 stones at 50 and 30, one type-2 stone at
                    // 200 and none of type 3 give 80, 200 and 0, so ItemTotal is 1280.
                    item.ItemTotal = item.TotalPrice + item.StonePrice + item.DiamondPrice + item.BeedsPrice;

                    if (item.Images != null && item.Images.Count > 0)
                    {
                        // SingleOrDefault throws InvalidOperationException if more than one image
                        // has IsMain set; with none it yields null and ImagePath is cleared. A
                        // null or empty Images list leaves ImagePath unchanged.
                        var imageMain =
                        item.Images.Where(a =>
                        a.IsMain).SingleOrDefault();
                        if (imageMain != null)
                            item.ImagePath = imageMain.ImageName;
                        else
                            item.ImagePath = null;
                    }
                    // indexNo is the zero-based position, so the first line gets 0 and the third
                    // gets 2.
                    item.indexNo = i;
                    i++;
                }
            }
            return salesDetails;
           
        }

    }
}
