/*
 * Describes one stored sales line: item identity, weights, purity, making, rates, prices, charges,
 * status and branch, keyed by a long Id. Members excluded from the mapping carry split and status
 * markers, the item, stone collections, images and print values. StonePrice, DiamondPrice,
 * BeedsPrice, ItemTotal, ImagePath and indexNo are the ones Sale.salesDetailsSingleForPrint
 * writes, and they stay 0 or null after a load until that routine runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class SalesDetail
    {

        [Key]
        public long Id { get; set; }

        /// <summary>
        /// SalesNo is a plain int of the same type as the SalesNo key on Sale; nothing here
        /// declares a relationship, so the link is by value only.
        /// </summary>
        public int SalesNo { get; set; }

        /// <summary>
        /// TagNo has no MaxLength here, and the print routine matches stones to this line by exact
        /// TagNo comparison, so a stone whose TagNo differs is left out of the prices.
        /// </summary>
        public string TagNo { get; set; }

        public string BarCode { get; set; }

        public int? UniqueId { get; set; }

        public string SItemId { get; set; }

        public string ItemType { get; set; }

        public int ItemId { get; set; }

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

        [NotMapped]
        public string IsSplit { get; set; }

        [NotMapped]
        public string SType { get; set; }

        [NotMapped]
        public string SplitDescription { get; set; }

        [NotMapped]
        public string tagStatus { get; set; }

        [NotMapped]
        public virtual Item Items { get; set; }

        /// <summary>
        /// Only SalesStoneDetails is read by the print routine; StonesDetails is a separate
        /// collection and changes nothing there.
        /// </summary>
        [NotMapped]
        public virtual ICollection<SalesStoneDetail> SalesStoneDetails { get; set; }

        /// <summary>
        /// If several images have IsMain set, the print routine throws, since it picks the main
        /// image with SingleOrDefault.
        /// </summary>
        [NotMapped]
        public virtual List<Images> Images { get; set; }


        [NotMapped]
        public virtual ICollection<SalesStoneDetail> StonesDetails { get; set; }

        [NotMapped]
        public decimal StonePrice { get; set; }
        [NotMapped]

        public decimal DiamondPrice { get; set; }
        [NotMapped]

        public decimal BeedsPrice { get; set; }

        /// <summary>
        /// ItemTotal is TotalPrice plus the three stone prices, computed only by the print routine
        /// and never on set.
        /// </summary>
        [NotMapped]

        public decimal ItemTotal { get; set; }
        [NotMapped]

        public string ImagePath { get; set; }

        /// <summary>
        /// indexNo is the zero-based position in the sale's SalesDetails list as of the last print
        /// call.
        /// </summary>
        [NotMapped]

        public int indexNo { get; set; }

        [NotMapped]
        public int SampleDetailId   { get; set; }
    }
}
