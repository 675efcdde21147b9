using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A kind of stone (diamond, beads, ...).
    /// </summary>
    public class StonesType
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int StoneTypeId { get; set; }
        public string StoneTypeName { get; set; }
        public bool IsActive { get; set; }

        [NotMapped]
        public int update { get; set; }
    }
}
