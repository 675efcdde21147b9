/*
 * Keeps a copy of a purchase line's stored values as a separate record under its own Id key, so
 * the captured PurcahseDetailId is just an ordinary column. The field set follows PurchaseDetail,
 * except that OtherCharges, ExtraInt and ExtraString are absent, so those values are not kept in
 * the copy. It declares no NotMapped members and no navigation objects.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    public class PurchaseDetailDeleteLog
    {
        /// <summary>
        /// Id is the key, not PurcahseDetailId, so several rows may hold the same detail id.
        /// </summary>
        [Key]
        public Int32 Id { get; set; }
        public int PurcahseDetailId { get; set; }
        public Int32 PurchaseId { get; set; }
        public Int32? UniqueId { get; set; }
        public string PurchaseLineCode { get; set; }
        public Int32 ItemId { get; set; }
        public string ItemName { get; set; }
        public string Image { get; set; }
        public string ItemType { get; set; }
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
        public decimal ItemPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Quantity { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// The same 20-character cap on Karat as PurchaseDetail, so a copied value fits.
        /// </summary>
        [MaxLength(20)]
        public string Karat { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemRate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ChildCode { get; set; }

        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
