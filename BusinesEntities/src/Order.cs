/*
 * Order header row holding amounts, weights and balances as decimals marked DecimalPrecision(18,
 * 3), plus account and salesman references. Its navigation properties, including the detail list,
 * are NotMapped, so the mapping never fills them and other code has to load them before use.
 * OrderDetailsSingleForPrint walks OrderDetails in place, setting each detail's ImagePath from its
 * main OrderImages entry and numbering indexNo from zero. The OrderDetailsSinglePrint property
 * reruns it on every read. Remaining and RemainingGoldRatti only return the stored CashBalance and
 * GoldBalance and compute nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace BusinesEntities
{
    public class Order
    {
        /// <summary>
        /// OrdersNo is the key. OrderNo is a separate number, and OrderDetail carries a field also
        /// named OrdersNo.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int OrdersNo { get; set; }
        public int OrderNo { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string BillNo { get; set; }


        [NotMapped]
        public String AccName { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal NetPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal DiscountPerc { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldDiscount { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillInCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillInGold { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldPayment { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashPayment { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashReceive { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal vat { get; set; }
        public string Extra { get; set; }
        public decimal GoldReceive { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldBalance { get; set; }
        public string Status { get; set; }
        public string AccountNo { get; set; }

        public int TotalQty { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PreviousCash { get; set; }
        public string PaymentUnit { get; set; }
        public string Description { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPureWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalSilverWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal StonePrice { get; set; }

        [NotMapped]
        public decimal TotalStonePrice { get; set; }
        
        [DecimalPrecision(18, 3)]
        public decimal PreviousGold { get; set; }
        public int AccountMasterId { get; set; }
        public string SaleMenChildCode { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashBalance { get; set; }

       
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public int Update { get; set; }

        [NotMapped]
        public string AmountInWords { get; set; }


        [NotMapped]
        public virtual ChildAccount ChildAccounts { get; set; }


        [NotMapped]
        public virtual ChildAccount SalesMenAccount { get; set; }


        /// <summary>
        /// There are two separate detail collections, and the print method reads only this List,
        /// never OrderDetails1. Details loaded into OrderDetails1 alone therefore print as an empty
        /// list.
        /// </summary>
        [NotMapped]
        public virtual List<OrderDetail> OrderDetails { get; set; }


        [NotMapped]
        public virtual System.Collections.Generic.ICollection<OrderDetail> OrderDetails1 { get; set; }


        [NotMapped]
        public virtual AccountMaster AccountMasters { get; set; }


        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }

        /// <summary>
        /// Cash still owed on the order; with RemainingGoldRatti (gold still owed) it decides
        /// whether the order is listed for payment.
        /// </summary>
        public decimal Remaining()
        {
            // Returns the stored balance as is. Nothing subtracts payments here, so the result is
            // only current if CashBalance was kept up to date.
            return CashBalance;
        }

        [NotMapped]
        public decimal RemainingGoldRatti { get { return GoldBalance; } }

        /// <summary>
        /// Recomputed on each read: every access reruns OrderDetailsSingleForPrint and rewrites
        /// ImagePath and indexNo on the same detail objects.
        /// </summary>
        [NotMapped]
        public System.Collections.Generic.IList<OrderDetail> OrderDetailsSinglePrint
        {
            get
            {
                return OrderDetailsSingleForPrint();
            }
        }

        /// <summary>
        /// Returns the OrderDetails list itself, not a copy, after updating it, so changes the
        /// caller makes show up in OrderDetails. When OrderDetails is null or empty, a new empty
        /// list is returned instead.
        /// </summary>
        public List<OrderDetail> OrderDetailsSingleForPrint()
        {
            List<OrderDetail> orderDetails = new List<OrderDetail>();
            if (OrderDetails != null && OrderDetails.Count > 0)
            {
                orderDetails = OrderDetails;
                int index = 0;
                foreach (var item in orderDetails)
                {
                    // A detail with a null or empty OrderImages keeps whatever ImagePath it
                    // already had; only details that have images are overwritten.
                    if (item.OrderImages != null && item.OrderImages.Count > 0)
                    {
                        // If several images have IsMain set, the first in collection order wins.
                        var img = item.OrderImages.Where(a => a.IsMain).FirstOrDefault();
     
                        if (img != null)
                        {
                            item.ImagePath = img.ImageName;
                        }
                        else
                        {
                            // Clears a stale path when images exist but none is main.
                            item.ImagePath = null;
                        }
                    }
                    // Zero-based position in the list; with three details the values are 0, 1 and
                    // 2.
                    item.indexNo = index;
                    index++;
                }
            }
            return orderDetails;
        }



        public Order()
        {
        }
    }
}
