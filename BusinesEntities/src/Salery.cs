/*
 * Holds a salary amount with two int references, Accountype and Customer, a required creation date
 * and an int key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    public class Salery
    {
        [Key]
        public int SaleryId { get; set; }

        public int Accountype { get; set; }

        public int Customer { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Salary { get; set; }

        public DateTime CreatedOn { get; set; }
    }
}
