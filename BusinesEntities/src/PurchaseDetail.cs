/*
 * Describes one item line of a purchase: item identity, gross, net, total and pure weight with
 * purity and wastage, making, stone and other charges, quantity, rate and price. The row is tied
 * to its purchase only through the PurchaseId value, since no Purchase navigation is declared. The
 * NotMapped PStatus and Items members travel in memory only and are not stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class PurchaseDetail
    {
        /// <summary>
        /// PurcahseDetailId is the primary key; UniqueId is nullable, so a line may carry none.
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
        public decimal OtherCharges { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ExtraInt { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Quantity { get; set; }
        public string Description { get; set; }
        public string ExtraString { get; set; }
        public string Status { get; set; }

        public string ChildCode{ get; set; }
        /// <summary>
        /// MaxLength(20) caps Karat on detail rows; Purchase.Karat has no such limit, so a longer
        /// value there would not fit here.
        /// </summary>
        [MaxLength(20)]
        public string Karat { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        public int BranchId { get; set; }
        public string UserId { get; set; }
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// PStatus and Items are NotMapped, so an Items object set here is not saved; the stored
        /// link to the item is ItemId alone.
        /// </summary>
        [NotMapped]
        public string PStatus { get; set; }

        [NotMapped]
        public virtual Item Items { get; set; }

    }
}
