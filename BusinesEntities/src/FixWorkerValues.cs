using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    /// <summary>
    /// Fixed waste, making and kaat values agreed with a worker (ChildCode).
    /// </summary>
    public class FixWorkerValues
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string ChildCode { get; set; }
        public int CodeNum { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal MakingPerGram { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Kaat { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal StonePrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal DiamondPrice { get; set; }
    }
}
