using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// One ledger line. AccountCode is the ChildCode of the account posted to; Dr and Cr are the
    /// amounts. TransactionId and FormType tie the line to the bill or voucher it came from.
    /// </summary>
    public class Voucher
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int VoucherId { get; set; }
        public int BillNo { get; set; }
        public string VoucheNo { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public DateTime DDate { get; set; }
        public DateTime CreatedOn { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? Dr { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? Cr { get; set; }

        [MaxLength(200)]
        public string Type { get; set; }
        public string Description { get; set; }
        public int TransactionId { get; set; }

        [MaxLength(15)]
        public string FormType { get; set; }

        [MaxLength(15)]
        public string PaymentType { get; set; }
        public string ParentCode { get; set; }
        public int HeadCode { get; set; }
        public int? OrderNO { get; set; }
        public int? RID { get; set; }
        public string Status { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// The members below are not mapped: they carry the voucher form's accounts and payment
        /// lines from the client and start null.
        /// </summary>
        [NotMapped]
        public string AccName { get; set; }
        [NotMapped]
        public int Update { get; set; }
        [NotMapped]
        public virtual ChildAccount ChildAccount { get; set; }
        [NotMapped]
        public virtual ChildAccount ChildAccounts { get; set; }
        [NotMapped]
        public virtual ChildAccount JvChildAccounts { get; set; }
        [NotMapped]
        public virtual AccountMaster AccountMasters { get; set; }
        [NotMapped]
        public virtual List<CurrencyDetail> CurrencyDetails { get; set; }
        [NotMapped]
        public virtual List<GoldDetail> GoldDetails { get; set; }
        [NotMapped]
        public virtual List<ChequeDetail> ChequeDetails { get; set; }
        [NotMapped]
        public virtual List<OnlineDetail> OnlineDetails { get; set; }
        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }
    }
}
