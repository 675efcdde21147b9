using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A cash payment line of a bill or voucher, in the currency named by PaymentType.
    /// </summary>
    public class CurrencyDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int CurrencyDetailId { get; set; }
        public int PaymentId { get; set; }
        public string PaymentType { get; set; }
        public string Description { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Amount { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Net { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CurrencyRate { get; set; }
        public DateTime Date { get; set; }
        public string Remarks { get; set; }
        public string ConvertType { get; set; }
        public string GoldRate { get; set; }
        public string MasterType { get; set; }
        public int TransactionId { get; set; }
        public string FormType { get; set; }
        public string ChildCode { get; set; }
        public string Status { get; set; }
        public string Vno { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
