/*
 * Dated rate row keyed by PasaRateId, with PoundPasa and SonaPasa as decimals marked
 * DecimalPrecision(18, 3).
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace BusinesEntities
{
    public class PasaRate
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int PasaRateId { get; set; }
        public DateTime RateDate { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal PoundPasa { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal SonaPasa { get; set; }
    }
}
