/*
 * Stone line for an order tag: weight, prices, quantity, rate, and optional ids for stone, type,
 * colour, cut and clarity. The five navigation objects are NotMapped and must be filled by other
 * code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class OrderStoneDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public int? OrderNo { get; set; }
        public string TagNo { get; set; }
        public int? WorkerId { get; set; }
        /// <summary>
        /// Stored as a double, while every other amount here is a decimal.
        /// </summary>
        public double StoneWeight { get; set; }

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
        public decimal GiveReceive { get; set; }
        public int? StoneId { get; set; }
        public int? StoneTypeId { get; set; }
        public int? ColorId { get; set; }
        public int? CutId { get; set; }
        public int? ClearityId { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// StonesType and StonesName start null, so callers must check them before reading.
        /// </summary>
        [NotMapped]
        public virtual StonesType StonesType { get; set; }


        [NotMapped]
        public virtual StonesName StonesName { get; set; }


        /// <summary>
        /// StoneColor, StoneCut and StoneClearity are created empty with the object. They are never
        /// null unless someone assigns null, even when ColorId, CutId or ClearityId is null.
        /// </summary>
        [NotMapped]
        public virtual StoneColor StoneColor { get; set; } = new StoneColor();


        [NotMapped]
        public virtual StoneCut StoneCut { get; set; } = new StoneCut();


        [NotMapped]
        public virtual StoneClearity StoneClearity { get; set; } = new StoneClearity();
    }
}
