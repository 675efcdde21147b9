/*
 * Describes another flat record with the sales-line columns under its own LogId key, with no
 * navigation members and no behavior. Its members match SaleDetailDeleteLog name for name and type
 * for type. It differs only in putting no MaxLength on TagNo and in marking OtherCharges and
 * Discount with DecimalPrecision(18, 3) like the other amounts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class SaleDetailEditLog
    {
        /// <summary>
        /// LogId is the primary key; the nullable Id beside it is an ordinary column, so nothing
        /// here ties a row to exactly one sales line.
        /// </summary>
        [Key]
        public long LogId { get; set; }
        public long? Id { get; set; }

        /// <summary>
        /// SalesNo and ItemId are nullable here, though SalesDetail declares both as plain int, so
        /// copying from a sales line always fits while copying back needs a null check.
        /// </summary>
        public int? SalesNo { get; set; }

        /// <summary>
        /// TagNo has no length limit here, unlike SaleDetailDeleteLog and SaleDetailReturn, which
        /// cap it at ten characters.
        /// </summary>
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

        /// <summary>
        /// CreatedOn is nullable, so an unset value stays null rather than taking a default date.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public string ChildCode { get; set; }

        public int BranchId { get; set; }

        public string UserId { get; set; }


    }
}
