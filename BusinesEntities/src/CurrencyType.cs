using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A payment currency (Code) of a Type such as "Currency" or "Mattel". childCode is its
    /// "&lt;CODE&gt; In Hand" ledger account.
    /// </summary>
    public class CurrencyType
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int CurrencyId { get; set; }
        public string Code { get; set; }
        public string Type { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
        public string childCode { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public int update { get; set; }
    }
}
