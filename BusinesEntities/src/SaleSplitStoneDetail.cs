/*
 * Holds one stone line of a sale, keyed by Id and linked to a sale through SalesNo and TagNo. It
 * stores weight, bead and diamond price, quantity, rate, price, sale price and GiveReceive
 * amounts, each with DecimalPrecision(18, 3). The stone, type, color, cut and clarity ids are
 * nullable, so a line can be saved without any of them. The matching objects are NotMapped, so
 * they are not stored with the row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class SaleSplitStoneDetail
    {
        [Key]
        public int Id { get; set; }
        public Nullable<int> SalesNo { get; set; }
        public string TagNo { get; set; }
        public Nullable<int> WorkerId { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal BeedsPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal DiamondPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Rate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Price { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal SalePrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal GiveReceive { get; set; }
        public Nullable<int> StoneId { get; set; }
        public Nullable<int> StoneTypeId { get; set; }
        public Nullable<int> ColorId { get; set; }
        public Nullable<int> CutId { get; set; }       
        public Nullable<int> ClearityId { get; set; }  
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public virtual StonesType StonesType { get; set; }
        [NotMapped]
        public virtual StonesName StonesName { get; set; }
        /// <summary>
        /// Color, cut and clarity start as new empty objects, so reading a field such as
        /// StoneColor.ColorName never throws even when ColorId is null. StonesType and StonesName
        /// start null and need a check before use.
        /// </summary>
        [NotMapped]
        public virtual StoneColor StoneColor { get; set; } = new StoneColor();
        [NotMapped]
        public virtual StoneCut StoneCut { get; set; } = new StoneCut();
        [NotMapped]
        public virtual StoneClearity StoneClearity { get; set; } = new StoneClearity();
    }
}
