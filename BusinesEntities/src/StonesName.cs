using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A stone of a StonesType, with its rate. StonesType is not mapped and starts null.
    /// </summary>
    public class StonesName
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int StoneId { get; set; }
        public int StoneTypeId { get; set; }
        public string StoneName { get; set; }

        [DecimalPrecision(18, 2)]
        public decimal Rate { get; set; }

        [NotMapped]
        public bool isItemUsed { get; set; }
        [NotMapped]
        public int update { get; set; }
        [NotMapped]
        public virtual StonesType StonesType { get; set; }
    }
}
