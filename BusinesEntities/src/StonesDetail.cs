using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A stone set in a stock tag (TagNo). The lookup ids are nullable because a stone may be
    /// saved without them; the lookups themselves are not mapped and start null.
    /// </summary>
    public class StonesDetail
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string TagNo { get; set; }
        public int WorkerId { get; set; }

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
        public decimal DollarRate { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Price { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal SalePrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GiveReceive { get; set; }
        public long StockId { get; set; }
        public int? StoneTypeId { get; set; }
        public string StoneTypeName { get; set; }
        public string Shape { get; set; }
        public string Spots { get; set; }
        public string CertificateNo { get; set; }
        public string Table { get; set; }
        public string Polish { get; set; }
        public string Symmetry { get; set; }
        public string Fluorescence { get; set; }
        public int? StoneId { get; set; }
        public int? ColorId { get; set; }
        public int? CutId { get; set; }
        public int? ClearityId { get; set; }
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
