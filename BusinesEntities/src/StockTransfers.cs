/*
 * Records a transfer row that pairs ItemId and Karat with ItemIdTo and KaratTo, and From with To.
 * It also carries a date, a tag, Points and two ScracpWeight amounts at 18, 3 precision, and
 * description fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class StockTransfers
    {
        /// <summary>
        /// The attribute marks the primary key.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int ItemIdTo { get; set; }
        /// <summary>
        /// Karat and KaratTo are ints here, while Stock stores Karat as a string, so values must be
        /// converted when moving between the two.
        /// </summary>
        public int Karat { get; set; }
        public int KaratTo { get; set; }
        public DateTime Date { get; set; }
        public string TagNo { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Points { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ScracpWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal NetScracpWeight { get; set; }
        /// <summary>
        /// From and To are plain ints. No relation to another type is declared for them.
        /// </summary>
        public int From { get; set; }
        public int To { get; set; }
        public string Description { get; set; }
        public string ExtraDes { get; set; }
        public int ExrtaInt { get; set; }
        public string UserId { get; set; }

    }
}
