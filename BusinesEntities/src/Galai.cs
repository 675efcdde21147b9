using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A melting (galai) of old and scrap gold. Extra holds the branch id the row belongs to.
    /// GoldForMelting is nullable so its Sum can be read with ?? 0.
    /// </summary>
    public class Galai
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int GaiaiId { get; set; }
        public int GalaiNo { get; set; }
        public int BillNo { get; set; }
        public DateTime FMeltDate { get; set; }
        public DateTime TMeltDate { get; set; }
        public DateTime Date { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal? GoldForMelting { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Polish21K { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Polish22K { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Polish24K { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Polish18K { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldwithStone { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal GoldWithOutStone { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal LessStone { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ReadyForMelt { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal RecoverdPiece { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Loss { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal BarWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal LabortaryPoint { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalPureWeight { get; set; }
        public string UserId { get; set; }

        [MaxLength(10)]
        public string Karat { get; set; }

        [DecimalPrecision(18, 2)]
        public decimal TotalPrice { get; set; }

        [DecimalPrecision(18, 2)]
        public decimal OtherCharges { get; set; }

        [DecimalPrecision(18, 2)]
        public decimal Extra { get; set; }

        [MaxLength(100)]
        public string Desciption { get; set; }
    }
}
