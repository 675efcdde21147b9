using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// Snapshot of a WorkerDealingDetail's stored values taken before the line is edited (PartyDAL.AddWorkerEditLog).
    /// Types must stay as in WorkerDealingDetail.
    /// </summary>
    public class WorkerDealingDetailEditLog
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        /// <summary>
        /// Points to WorkerDealingDetail.WorkerDealingDetailId; this log has no navigation member to it.
        /// </summary>
        public int WorkerDealingDetailId { get; set; }
        public int WorkerDealingId { get; set; }
        public string LineItemId { get; set; }
        public string ItemType { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string TagNo { get; set; }
        public string GiveReceiveType { get; set; }
        public string Conversion { get; set; }
        public string PMKarat { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PMKaatIn { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PMPure { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PMPurityWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? WeightCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldCashConvert { get; set; }
        public string PureMethod { get; set; }
        public string LabourMethod { get; set; }
        public string Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
