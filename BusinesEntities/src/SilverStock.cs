/*
 * Stock record for a silver item, keyed by a long StockId and identified by TagNo and BarCode. It
 * stores weight, waste, laker, making, rate and price amounts, order fields, SaleDate, DelDate and
 * DamDate, and status fields. Only AccountMaster is marked NotMapped. Images, Item and
 * StoneDetails are virtual with no NotMapped attribute, and ItemId sits beside Item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// The class has no access modifier, so it is internal and cannot be used outside its assembly.
    /// </summary>
    class SilverStock
    {
        [Key]
        public long StockId { get; set; }
        public string TagNo { get; set; }
        public string BarCode { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalWeight { get; set; }
        public string ItemSize { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        public string Design { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Pieces { get; set; }
        public string Karat { get; set; }
        public string Description { get; set; }
        public DateTime StockDate { get; set; }
        /// <summary>
        /// WorkerId is a non-nullable int, so a row with no worker set holds 0.
        /// </summary>
        public int WorkerId { get; set; }
        [NotMapped]
        public AccountMaster AccountMaster { get; set; }

        /// <summary>
        /// Laker, making and price amounts all keep three decimal places.
        /// </summary>
        [DecimalPrecision(18, 3)]
        public decimal LakerPerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalLaker { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RatePerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal MakingPerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal MakingPerTola { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalMaking { get; set; }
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
        public string ItemType { get; set; }
        public string MakingType { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// OrderNo and IndexNo are non-nullable ints here, while Stock declares them as int?, so a
        /// null from Stock needs a default before it can be copied in.
        /// </summary>
        public int OrderNo { get; set; }
        public string OItemId { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal OtherCharges { get; set; }
        /// <summary>
        /// These three dates stay null until set.
        /// </summary>
        public DateTime? SaleDate { get; set; }
        public DateTime? DelDate { get; set; }
        public DateTime? DamDate { get; set; }
        public int IndexNo { get; set; }
        public int PStatus { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        public int ItemId { get; set; }
        public virtual List<Images> Images { get; set; }
        public virtual Item Item { get; set; }
        public virtual ICollection<StonesDetail> StoneDetails { get; set; }
    }
}
