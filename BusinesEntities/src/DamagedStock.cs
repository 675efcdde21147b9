using System;
using System.ComponentModel.DataAnnotations;

namespace BusinesEntities
{
    /// <summary>
    /// A tag booked as damaged. o1 holds its state: "Available" until it is given to a worker
    /// ("Worker Given").
    /// </summary>
    public class DamagedStock
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }
        public string TagNo { get; set; }
        public DateTime DamageDate { get; set; }
        public string o1 { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    }
}
