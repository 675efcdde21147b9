/*
 * Karat definition keyed by KaratMasterId, with a KaratCode of at most 20 characters, a decimal
 * StandredPurity and an IsActive flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class KaratMaster
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int KaratMasterId { get; set; }
        [MaxLength(20)]
        
        public string KaratCode { get; set; }
        public string Description { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal StandredPurity { get; set; }
        /// <summary>
        /// Nullable, unlike Item.CreatedOn, so a row may have no creation time.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// NotMapped, so it is never stored.
        /// </summary>
        [NotMapped]
        public int update { get; set; }

    }
}
