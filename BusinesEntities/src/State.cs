using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A state row that belongs to a country through CountryId.
    /// </summary>
    public class State
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
        public int CountryId { get; set; }
        /// <summary>
        /// NotMapped, so Country is not loaded with the row.
        /// </summary>
        [NotMapped]
        public virtual Country Country { get; set; }
    }
}
