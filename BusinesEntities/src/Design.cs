using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A design name for stock and order lines; the member names are lower-case as the code uses
    /// them.
    /// </summary>
    public class Design
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int id { get; set; }
        public string name { get; set; }
        public bool isActive { get; set; }
        public DateTime createdOn { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public int update { get; set; }
    }
}
