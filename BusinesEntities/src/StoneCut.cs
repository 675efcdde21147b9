using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A stone cut.
    /// </summary>
    public class StoneCut
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int CutId { get; set; }
        public string CutName { get; set; }

        [NotMapped]
        public bool isItemUsed { get; set; }
        [NotMapped]
        public int update { get; set; }
    }
}
