/*
 * Holds one stone line of a sale, with the same fields, precisions and NotMapped objects as
 * SaleSplitStoneDetail. Id is the key, and SalesNo, WorkerId and the five stone lookup ids are
 * nullable. The decimal amounts are non-nullable and read 0 when never set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class SalesStoneDetail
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
        /// These three objects are created empty, so their fields can be read without a null check.
        /// StonesType and StonesName stay null until assigned.
        /// </summary>
        [NotMapped]
        public virtual StoneColor StoneColor { get; set; } = new StoneColor();
        [NotMapped]
        public virtual StoneCut StoneCut { get; set; } = new StoneCut();
        [NotMapped]
        public virtual StoneClearity StoneClearity { get; set; } = new StoneClearity();

    }
}
