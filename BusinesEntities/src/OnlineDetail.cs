using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// An online (bank transfer or card) payment line of a bill or voucher. BankDetail carries
    /// the bank and account holder chosen on the form; it is not mapped and starts as an empty
    /// holder, so rows read from the database can have Bank and BankAccountHolder filled in.
    /// </summary>
    public class OnlineDetail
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
        public string Status { get; set; }
        public int BankId { get; set; }
        public int BankAccountHolderId { get; set; }
        public string AccountNo { get; set; }
        public int TransactionId { get; set; }
        public string FormType { get; set; }
        public string ChildCode { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public virtual BankDetail BankDetail { get; set; } = new BankDetail();
    }
}
