/*
 * Stores one rate entry keyed by RateMasterId, carrying a rate code, ConvFact and CurrencyRate
 * decimals and an IsActive flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class RateMaster
    {
        [Key]
        public int RateMasterId { get; set; }
        public string RateCode { get; set; }
        public string Select { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ConvFact { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal CurrencyRate { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// Defaults to false, so a new rate is inactive until IsActive is set.
        /// </summary>
        public bool IsActive { get; set; }
        [NotMapped]
        public virtual TypeMaster TypeMaster { get; set; }
    }
}
