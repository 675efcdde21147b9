/*
 * Describes a sales-line record keyed by SaleDetailId, with the same stored columns as the log
 * types and a ten-character TagNo limit. Members excluded from the mapping carry bulk and split
 * markers, the item, stone collections and images, so they are empty or default after a load until
 * code fills them. It has no StonePrice, DiamondPrice, BeedsPrice, ItemTotal, ImagePath or
 * indexNo. Sale.salesDetailsSingleForPrint works only on SalesDetail and cannot be applied to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class SaleDetailReturn
    {
        /// <summary>
        /// The key is named SaleDetailId rather than Id as on SalesDetail, and like that Id it is a
        /// long.
        /// </summary>
        [Key]
        public long SaleDetailId { get; set; }

        /// <summary>
        /// SalesNo is nullable here, while the SalesNo key on Sale is a plain int, so a row can be
        /// stored with no sale number.
        /// </summary>
        public int? SalesNo { get; set; }

        [MaxLength(10)]
        public string TagNo { get; set; }

        public int? UniqueId { get; set; }

        public string SItemId { get; set; }

        public int? ItemId { get; set; }

        public string ItemName { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal AlloyGrams { get; set; }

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

        [DecimalPrecision(18, 3)]
        public decimal Pieces { get; set; }

        public string Design { get; set; }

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
        public decimal ItemRate { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RateA { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PriceA { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RateD { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PriceD { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal SilverSalePrice { get; set; }

        public int? DesignId { get; set; }

        public string ItemType { get; set; }

        public string Status { get; set; }

        public string SaleType { get; set; }

        public int? OrderNo { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal OtherCharges { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }

        public DateTime? CreatedOn { get; set; }

        public string ChildCode { get; set; }

        public int BranchId { get; set; }

        public string UserId { get; set; }

        [NotMapped]
        public bool IsBulk { get; set; }

        /// <summary>
        /// IsSplit is a string, not a bool like IsBulk, so it holds text and is null when unset.
        /// </summary>
        [NotMapped]
        public string IsSplit { get; set; }

         [NotMapped]
        public string SplitDescription { get; set; }

        [NotMapped]
        public virtual Item Items { get; set; }


        /// <summary>
        /// SalesStoneDetails and StonesDetails are two independent collections of the same type;
        /// assigning one leaves the other null.
        /// </summary>
        [NotMapped]
        public virtual ICollection<SalesStoneDetail> SalesStoneDetails { get; set; }

        /// <summary>
        /// Images is a List, not an ICollection like the stone members, so it supports indexing by
        /// position.
        /// </summary>
        [NotMapped]
        public virtual List<Images> Images { get; set; }


        [NotMapped]
        public virtual ICollection<SalesStoneDetail> StonesDetails { get; set; }

    }
}
