/*
 * Log row for a stock deletion, with its own int key, that copies most Stock fields. Ids such as
 * StockId, StockNo, UniqueId, ItemId, DesignId, WorkerId, OrderNo and IndexNo, and all the dates,
 * are nullable, so missing values are stored as null. The decimal amounts stay non-nullable at 18,
 * 3 precision like Stock's, and TagNo and ItemType keep Stock's 15 and 20 character limits, so any
 * Stock value fits. ChildCode, DesignName, StockType, ItemFor, Split, splitTag, ItemPriceD, the
 * four stone weights and Stock's NotMapped members are not kept.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace BusinesEntities
{
    public class StockDeleteLog
    {

        /// <summary>
        /// Id is an int, separate from the long StockId it records, so log rows are numbered on
        /// their own.
        /// </summary>
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// A Stock key of type long converts implicitly to this nullable field. Null records a row
        /// with no stock id.
        /// </summary>
        public Nullable<long> StockId { get; set; }
        public Nullable<int> StockNo { get; set; }
        public Nullable<int> UniqueId { get; set; }
        [MaxLength(15)]
        public string TagNo { get; set; }
        public string BarCode { get; set; }
        public Nullable<int> ItemId { get; set; }
        public string ItemName { get; set; }

        /// <summary>
        /// Amounts are non-nullable, so a value that was never copied in is stored as 0, not null.
        /// </summary>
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
        public Nullable<int> DesignId { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Pieces { get; set; }
        public string Karat { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Stock's StockDate is a non-null DateTime, so any copied value fits here. Null only
        /// appears when nothing was set.
        /// </summary>
        public Nullable<System.DateTime> StockDate { get; set; }
        public Nullable<System.DateTime> CreatedOn { get; set; }
        public Nullable<int> WorkerId { get; set; }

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
        [MaxLength(20)]
        public string ItemType { get; set; }
        public string MakingType { get; set; }
        public string Status { get; set; }
        public Nullable<int> OrderNo { get; set; }
        public string OItemId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal OtherCharges { get; set; }
        public Nullable<System.DateTime> SaleDate { get; set; }
        public Nullable<System.DateTime> DelDate { get; set; }
        public Nullable<System.DateTime> DamDate { get; set; }
        public Nullable<int> IndexNo { get; set; }
        /// <summary>
        /// PStatus, BranchId and UserId keep Stock's types, so they copy across without conversion.
        /// </summary>
        public int PStatus { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

    }
}
