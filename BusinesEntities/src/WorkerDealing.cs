using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A worker dealing (gold and cash given to and received from a worker). DealingId is the
    /// dealing number shown to the user; ChildCode is the worker's account.
    /// </summary>
    public class WorkerDealing
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int WorkerDealingId { get; set; }
        public int DealingId { get; set; }
        public string Name { get; set; }
        public string ChildCode { get; set; }
        public string BillBookNo { get; set; }
        public DateTime Date { get; set; }
        public DateTime CreatedOn { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Cheejad { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPure { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalStonePrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PreviousCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PreviousGold { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashBalance { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldBalance { get; set; }
        public string Status { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalPure { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalPure { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalCheejad { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalCheejad { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalConvertedCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalConvertedCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GivenTotalConvertedPure { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReceiveTotalConvertedPure { get; set; }
        public string Description { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Not mapped: the form's gold rate, lines, deleted lines and payment accounts, sent by
        /// the client; they start null.
        /// </summary>
        [NotMapped]
        public string GoldRate { get; set; }
        [NotMapped]
        public virtual List<WorkerDealingDetail> WorkerDealingDetails { get; set; }
        [NotMapped]
        public virtual List<WorkerDealingDetail> WorkerDealingDeleteDetails { get; set; }
        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }
    }
}
