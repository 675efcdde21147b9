/*
 * Main stock record for one item, keyed by a long StockId and also carrying StockNo, UniqueId,
 * ChildCode, a tag of at most 15 characters and a barcode. It stores weights, waste, laker,
 * making, cost, rate and price amounts, split and order data, SaleDate, DelDate and DamDate, and
 * four stone weights. Fields marked NotMapped live only in memory: tagStatus, oldTag, update, and
 * the lists of images, sub-items, stones, related stock, child codes and tags. Tag is a one-field
 * holder used by tagList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class Stock
    {
        [Key]
        public long StockId { get; set; }
        public int StockNo { get; set; }
        public int UniqueId { get; set; }
        public string ChildCode { get; set; }
        /// <summary>
        /// TagNo is capped at 15 characters, the same limit as TagNo in StockDeleteLog and
        /// StockEditLog, so any tag stored here fits in both logs.
        /// </summary>
        [MaxLength(15)]
        public string TagNo { get; set; }
        public string BarCode { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RattiIn { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal PureWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GrossWeight { get; set; }
        public string ItemSize { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        public int DesignId { get; set; }
        public string DesignName { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Pieces { get; set; }
        public string Karat { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// StockDate is a non-null DateTime, while CreatedOn is nullable and stays null until set.
        /// </summary>
        public DateTime StockDate { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int WorkerId { get; set; }
        [NotMapped]
        public AccountMaster AccountMaster { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal LakerPerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalLaker { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal MakingRate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemCost { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemRate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }
        /// <summary>
        /// ItemPriceD is a string, unlike the decimal ItemPrice and PriceD, so it is not held to
        /// 18, 3 precision.
        /// </summary>
        public string ItemPriceD { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal SilverWeight { get; set; }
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
        /// <summary>
        /// ItemType is capped at 20 characters, matching StockDeleteLog and StockEditLog.
        /// </summary>
        [MaxLength(20)]
        public string ItemType { get; set; }
        public string MakingType { get; set; }
        public string Status { get; set; }
        public string StockType { get; set; }
        public string ItemFor { get; set; }
        /// <summary>
        /// Split defaults to false. splitTag is a separate string with no length limit.
        /// </summary>
        public bool Split { get; set; }
        public string splitTag { get; set; }
        /// <summary>
        /// OrderNo and IndexNo are nullable here, but SilverStock declares them as plain ints, so
        /// copying into SilverStock needs a default for null.
        /// </summary>
        public int? OrderNo { get; set; }
        public string OItemId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal OtherCharges { get; set; }
        public DateTime? SaleDate { get; set; }
        public DateTime? DelDate { get; set; }
        public DateTime? DamDate { get; set; }
        public int? IndexNo { get; set; }
        public int PStatus { get; set; }
        /// <summary>
        /// Only these four stone weights are stored with the row. The StoneDetails list below is
        /// NotMapped and is lost on save and reload.
        /// </summary>
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight1 { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight2 { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight3 { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight4 { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
        
        /// <summary>
        /// tagStatus, oldTag and update exist only in memory. They are not written to the database,
        /// so they must be set again after a reload.
        /// </summary>
        [NotMapped]
        public string tagStatus { get; set; }
       [NotMapped]
        public string oldTag { get; set; }
        [NotMapped]
        public int update { get; set; }

        [NotMapped]
        public virtual List<Images> Images { get; set; }
        [NotMapped]
        public virtual Item Item { get; set; }
        [NotMapped]
        public virtual List<SubItem> SubItem { get; set; }
        [NotMapped]
        public virtual Design Design { get; set; }
        /// <summary>
        /// StockList and StockList1 let one Stock hold other Stock objects in memory. Being
        /// NotMapped, they add no column or relation.
        /// </summary>
        [NotMapped]
        public virtual ICollection<Stock> StockList { get; set; }
        [NotMapped]
        public virtual ICollection<Stock> StockList1 { get; set; }
        [NotMapped]
        public virtual List<StonesDetail> StoneDetails { get; set; }
        [NotMapped]
        public virtual ChildAccount ChildAccount { get; set; }
        [NotMapped]
        public virtual KaratMaster KaratMaster { get; set; }
        [NotMapped]
        public virtual List<string> ChildCodeList { get; set; }
        [NotMapped]
        public virtual ICollection<Tag> tagList { get; set; }

    }
    /// <summary>
    /// Holds one name string. Stock keeps a NotMapped collection of these in tagList.
    /// </summary>
    public class Tag
    {
        public string name { get; set; }
    }
}
