using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A line of a worker dealing: gold or cash given ("Gold Given") or received ("Gold Receive").
    /// WeightCash is the weight or amount of the line; for converted lines (Conversion
    /// "GoldToCash"/"CashToGold") GoldCashConvert holds the converted value.
    /// </summary>
    public class WorkerDealingDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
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

        [NotMapped]
        public virtual Item Items { get; set; }
        [NotMapped]
        public virtual List<WorkerStoneDetail> WorkerStoneDetails { get; set; }
    }
}
