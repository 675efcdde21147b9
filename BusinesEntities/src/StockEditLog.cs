/*
 * Log row for a stock edit with the same shape as StockDeleteLog. It has its own int Id, most
 * Stock fields, nullable ids and dates, and decimal amounts at 18, 3 precision with Stock's 15 and
 * 20 character limits on TagNo and ItemType. It adds NewTagNo beside TagNo, so one row can hold
 * two tag numbers. OtherCharges is a nullable decimal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    public class StockEditLog
    {
        /// <summary>
        /// The key is an int of its own, independent of the long StockId recorded below.
        /// </summary>
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a row can be written with no stock id. A long Stock key converts
        /// implicitly.
        /// </summary>
        public Nullable<long> StockId { get; set; }
        public Nullable<int> StockNo { get; set; }
        public Nullable<int> UniqueId { get; set; }
        [MaxLength(15)]
        public string TagNo { get; set; }
        /// <summary>
        /// NewTagNo has no MaxLength, so unlike TagNo it is not held to 15 characters.
        /// </summary>
        public string NewTagNo { get; set; }
        public string BarCode { get; set; }
        public Nullable<int> ItemId { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Non-nullable amounts hold 0 when never copied in.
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
        /// The dates are nullable here, so Stock's non-null StockDate always fits and unset values
        /// stay null.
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
        /// <summary>
        /// OtherCharges is nullable and carries no DecimalPrecision attribute, while the same field
        /// in Stock and StockDeleteLog is a plain decimal with 18, 3. It therefore can hold null,
        /// and any value copied back to Stock needs a default.
        /// </summary>
        public Nullable<decimal> OtherCharges { get; set; }
        public Nullable<System.DateTime> SaleDate { get; set; }
        public Nullable<System.DateTime> DelDate { get; set; }
        public Nullable<System.DateTime> DamDate { get; set; }
        public Nullable<int> IndexNo { get; set; }
        /// <summary>
        /// PStatus remains a non-nullable int, as in Stock and StockDeleteLog.
        /// </summary>
        public int PStatus { get; set; }
        
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
