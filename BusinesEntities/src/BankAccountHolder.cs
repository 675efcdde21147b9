using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A bank account of the business. childCode is the ledger ChildAccount made for it
    /// ("&lt;AccountHolderNo&gt; In Hand" under Current Asset).
    /// </summary>
    public class BankAccountHolder
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int AccountHolderId { get; set; }
        public int BankId { get; set; }
        public string AccountHolderNo { get; set; }
        public string AccountHolderName { get; set; }
        public string childCode { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public bool isItemUsed { get; set; }
        [NotMapped]
        public int update { get; set; }
        [NotMapped]
        public virtual Bank Bank { get; set; }
    }
}
