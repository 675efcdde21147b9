/*
 * Records returned purchase lines with the same columns as PurchaseDetail, except OtherCharges,
 * ExtraInt and ExtraString. Unlike the edit and delete logs, it keys on PurcahseDetailId itself,
 * so the table holds at most one row per detail id. PStatus and Items are NotMapped and exist only
 * in memory, and the link to a purchase is the PurchaseId value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class PurchaseDetailReturn
    {
        /// <summary>
        /// As the primary key, a second row with the same PurcahseDetailId cannot be stored.
        /// </summary>
        [Key]
        public int PurcahseDetailId { get; set; }
        public Int32 PurchaseId { get; set; }
        public Int32? UniqueId { get; set; }
        public string PurchaseLineCode { get; set; }
        public string ItemType{ get; set; }
        public Int32 ItemId { get; set; }
        public string ItemName { get; set; }
        public string Image { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GrossWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastegePercent { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Purity { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal PureWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal MakingRate { get; set; }
        public string MakingType { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StonePrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemRate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Quantity { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }

        public string ChildCode{ get; set; }
        /// <summary>
        /// Karat keeps the 20-character cap used by PurchaseDetail, so a value copied from a detail
        /// line fits.
        /// </summary>
        [MaxLength(20)]
        public string Karat { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
        public DateTime? CreatedOn { get; set; }
        [NotMapped]
        public string PStatus { get; set; }

        [NotMapped]
        public virtual Item Items { get; set; }

    }
}
