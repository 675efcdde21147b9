/*
 * Stores a code with its purity value and description; the int update member is NotMapped and
 * never stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BusinesEntities
{

    public class RattiMaster
    {
        [Key]
        public int RattiMasterId { get; set; }
        public string Code { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Purity { get; set; }
        public string Description { get; set; }
        public DateTime Createdon { get; set; }
        [NotMapped]
        public int update { get; set; }
    }
}
