/*
 * Row holding a copy of an OrderDetail's stored columns under its own long Id key, with the
 * detail's OrderDetailId kept as a plain column. Because OrderDetailId is not the key, several
 * rows may exist for the same detail. It has no navigation or NotMapped members and no LineItemId,
 * ItemName or ItemRate, so those values are not kept. A column added to OrderDetail is recorded
 * here only if a matching property is added.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class OrderDetailDeleteLog
    {
        /// <summary>
        /// Own identity, separate from OrderDetailId; like OrderDetail's key, it is a long.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        /// <summary>
        /// A plain value, not a key or declared link, so it can still hold the number after the
        /// OrderDetail row is gone.
        /// </summary>
        public long OrderDetailId { get; set; }
        public int OrdersNo { get; set; }
        public string TagNo { get; set; }
        public string SItemId { get; set; }
        public int ItemId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GrossWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Purity { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PureWeight { get; set; }
        public string ItemSize { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        public int DesignId { get; set; }
        public string DesignName { get; set; }
        public string Karat { get; set; }
        public string Description { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal LakerPerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalLaker { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal MakingRate { get; set; }
        public string MakingType { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RatePerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        public string ItemType { get; set; }
        public string Status { get; set; }

        public decimal OtherCharges { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
