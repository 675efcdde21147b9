/*
 * Holds one purchase bill as a flat record. It carries header data such as bill number, dates,
 * account and rate code, then bill-wide totals of quantity, weight, pure and silver weight, price
 * and making, and the gold and cash sides of payment and balance. Members marked NotMapped stay
 * out of the table mapping; they carry line lists, account records and a few computed weights
 * alongside the stored columns. Remaining() and RemainingGoldRatti read the stored remaining
 * balances back without any arithmetic, so whatever saves the bill has to set those balances
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{


    public class Purchase
    {

        /// <summary>
        /// PurchaseId is the primary key; PurchaseNo is a separate plain number with no key or
        /// uniqueness marker here.
        /// </summary>
        [Key]
        public Int32 PurchaseId { get; set; }
        public Int32 PurchaseNo { get; set; }

        public string BillNo { get; set; }
        /// <summary>
        /// Non-nullable, so an unset PurchaseDate reads as DateTime.MinValue, whereas CreatedOn
        /// further down is nullable and can stay null.
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        public string AccountNo { get; set; }

        public string AccountName { get; set; }

        public string RateCode { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldRate { get; set; }
        public string RefrenceNo { get; set; }
        public string Description { get; set; }


        [DecimalPrecision(18, 3)]
        public decimal TotalQty { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPureWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPurchasePureWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalSilverWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPurchaseSilverWeight { get; set; }
        public string PaymentUnit { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GoldPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PreviousGold { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal PreviousCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillinGold { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal PurchaseBillinGold { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RemainingCashBalance { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RemainingGoldBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BillinCash { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal PurchaseBillinCash { get; set; }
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
        public decimal DiscountPerc { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GoldDiscount { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GoldBalance { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal CashBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal vat { get; set; }
        public string Extra { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Extraint { get; set; }
        public string ExtraString { get; set; }
        public string Status { get; set; }
        public string Karat { get; set; }
        public string CurrencyCode { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalStonePrice { get; set; }

        public string TypeCode { get; set; }
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// AccountMasterId is a stored int; AccountMasters and ChildAccounts below are NotMapped,
        /// so this id is the only stored link to an account record.
        /// </summary>
        public int AccountMasterId { get; set; }

        public int BranchId { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Update and the three nullable decimals are never stored; a null in totalNet, RPWeight or
        /// RSilverWeight means nothing was assigned in memory.
        /// </summary>
        [NotMapped]
        public int Update { get; set; }
        [NotMapped]
        public Nullable<decimal> totalNet { get; set; }
        [NotMapped]
        public Nullable<decimal> RPWeight { get; set; }
        [NotMapped]
        public Nullable<decimal> RSilverWeight { get; set; }

        [NotMapped]
        public virtual ChildAccount ChildAccounts { get; set; }
        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }
        [NotMapped]
        public virtual AccountMaster AccountMasters { get; set; }

        /// <summary>
        /// Both line lists and StoneDetails are NotMapped, so saving a Purchase does not save its
        /// lines through them; PurchaseDetail rows point back only through their own PurchaseId
        /// value.
        /// </summary>
        [NotMapped]
        public virtual List<PurchaseDetail> PurcahseDetails { get; set; }
        [NotMapped]
        public virtual List<PurchaseDetail> PurcahseDetails1 { get; set; }
        [NotMapped]
        public virtual List<PurchaseStoneDetail> StoneDetails { get; set; }

        /// <summary>
        /// Cash still owed on the bill; with RemainingGoldRatti (gold still owed) it decides
        /// whether the bill is listed for payment.
        /// </summary>
        public decimal Remaining()
        {
            // The stored balance is returned as is, with nothing recomputed from payments or
            // totals, so a bill whose RemainingCashBalance was never set reports 0.
            return RemainingCashBalance;
        }

        /// <summary>
        /// Read-only and NotMapped, so it adds no column and always equals RemainingGoldBalance;
        /// changing the gold still owed means setting RemainingGoldBalance.
        /// </summary>
        [NotMapped]
        public decimal RemainingGoldRatti { get { return RemainingGoldBalance; } }

    }
}
