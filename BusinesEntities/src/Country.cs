using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    /// <summary>
    /// A country; the key is the lower-case id the code uses.
    /// </summary>
    public class Country
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
