using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A stone of a worker dealing line; LineItemId ties it to its WorkerDealingDetail.
    /// </summary>
    public class WorkerStoneDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public int WorkerDealingId { get; set; }
        public string LineItemId { get; set; }
        public int StoneTypeId { get; set; }
        public int StoneId { get; set; }
        public int ColorId { get; set; }
        public int CutId { get; set; }
        public int ClearityId { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal StoneWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Rate { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Price { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public virtual StonesType StonesType { get; set; }
        [NotMapped]
        public virtual StonesName StonesName { get; set; }
        [NotMapped]
        public virtual StoneColor StoneColor { get; set; }
        [NotMapped]
        public virtual StoneCut StoneCut { get; set; }
        [NotMapped]
        public virtual StoneClearity StoneClearity { get; set; }
    }
}
