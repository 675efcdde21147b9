using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A cheque payment line of a bill or voucher.
    /// </summary>
    public class ChequeDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public string PaymentType { get; set; }
        public string Description { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Net { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Amount { get; set; }
        public string Remarks { get; set; }
        public DateTime Date { get; set; }
        public string ConvertType { get; set; }
        public string Vno { get; set; }
        public string GoldRate { get; set; }
        public string Status { get; set; }
        public int BankId { get; set; }
        public int BankAccountHolderId { get; set; }
        public string AccountNo { get; set; }
        public int TransactionId { get; set; }
        public string FormType { get; set; }
        public string ChildCode { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
