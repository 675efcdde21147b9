/*
 * Describes a small record of a tagged item's net weight and quantity, with an optional item id, a
 * required date, text status, description and karat, plus branch and user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class SaleSplit
    {
        [Key]
         public int Id { get; set; }


        public string TagNo { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }

        public int? ItemId { get; set; }

        public DateTime Date { get; set; }

        public string Status { get; set; }

        public string Description { get; set; }

        public string Karat { get; set; }

        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
