using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A city in a State (StateId). State is not mapped and starts null.
    /// </summary>
    public class City
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int CityId { get; set; }
        public string CityName { get; set; }
        public int StateId { get; set; }
        public DateTime CreatedOn { get; set; }

        [NotMapped]
        public virtual State State { get; set; }
    }
}
