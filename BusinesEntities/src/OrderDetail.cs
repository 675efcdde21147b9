/*
 * Line of an order: item, weights, purity, making and price figures, with most decimals marked
 * DecimalPrecision(18, 3). OrdersNo shares its name and type with Order's key.
 * Order.OrderDetailsSingleForPrint fills the NotMapped ImagePath and indexNo from OrderImages. The
 * Item, Design, OrderStoneDetails and OrderImages navigations are NotMapped, so they stay null
 * until other code assigns them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class OrderDetail
    {
        /// <summary>
        /// Key is a long, while Order's key is an int.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public long OrderDetailId { get; set; }
        public int OrdersNo { get; set; }
        /// <summary>
        /// LineItemId, ItemName and ItemRate exist only here; OrderDetailDeleteLog and
        /// OrderDetailEditLog have no matching fields.
        /// </summary>
        public string LineItemId { get; set; }
        public string TagNo { get; set; }
        public string SItemId { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }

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
        public int DesignId { get; set; }
        public string DesignName { get; set; }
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
        public decimal RatePerGm { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        public string ItemType { get; set; }
        public string Status { get; set; }

        public decimal OtherCharges { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }


        [NotMapped]
        public virtual Item Item { get; set; }


        [NotMapped]
        public virtual System.Collections.Generic.ICollection<OrderStoneDetail> OrderStoneDetails { get; set; }
        public decimal ItemRate { get; set; }


        [NotMapped]
        public virtual Design Design { get; set; }


        /// <summary>
        /// When this is null or empty, OrderDetailsSingleForPrint leaves ImagePath as it was.
        /// </summary>
        [NotMapped]
        public virtual System.Collections.Generic.ICollection<OrderImages> OrderImages { get; set; }

        /// <summary>
        /// Set to the ImageName of the first IsMain image, or to null if images exist but none is
        /// main.
        /// </summary>
        [NotMapped]
        public string ImagePath { get; set; }

        /// <summary>
        /// Zero-based position within Order.OrderDetails, rewritten each time the print list is
        /// built.
        /// </summary>
        [NotMapped]
        public int indexNo { get; set; }
    }
}
