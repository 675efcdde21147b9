using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A gold payment line of a bill or voucher. Weight gets (18,3), Pureweight and Kaat_Point
    /// (18,4) in ApplicationDbContext.
    /// </summary>
    public class GoldDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int GoldDetailId { get; set; }
        public int PaymentId { get; set; }
        public string PaymentType { get; set; }
        public string Description { get; set; }
        public string MasterType { get; set; }
        public string ConvertType { get; set; }
        public int TransactionId { get; set; }
        public string FormType { get; set; }
        public string ChildCode { get; set; }
        public int ItemId { get; set; }
        public string GoldRate { get; set; }
        public decimal? Weight { get; set; }
        public decimal Pureweight { get; set; }
        public decimal Kaat_Point { get; set; }
        public DateTime Date { get; set; }
        public string Karat { get; set; }
        public string Status { get; set; }
        public string Vno { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Net { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
