/*
 * Describes a flat record whose columns repeat those of a sales line (tag, item, weights, purity,
 * making, rates, prices, status, charges and branch) under its own LogId key, with no navigation
 * members and no behavior. Compared with SalesDetail it has no BarCode, and SalesNo and ItemId are
 * nullable, so a row can be stored with those left empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class SaleDetailDeleteLog
    {
        /// <summary>
        /// LogId is the primary key; Id is a separate nullable long of the same type as
        /// SalesDetail.Id, and nothing here makes it unique, so several rows may share one Id
        /// value.
        /// </summary>
        [Key]
        public long LogId { get; set; }
        public long? Id { get; set; }

        public int? SalesNo { get; set; }

        /// <summary>
        /// MaxLength(10) caps TagNo at ten characters, whereas SalesDetail.TagNo has no length
        /// limit, so a longer tag copied from a sales line would not fit here.
        /// </summary>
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

        public decimal OtherCharges { get; set; }

        public decimal Discount { get; set; }
        /// <summary>
        /// CreatedOn is nullable, so a row can exist without a timestamp.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public string ChildCode { get; set; }
        /// <summary>
        /// BranchId is a non-nullable int and is 0 when not assigned.
        /// </summary>
        public int BranchId { get; set; }

        public string UserId { get; set; }


    }
}
