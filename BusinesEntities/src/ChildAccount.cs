using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// Ledger account under a ParentAccount. ChildCode is ParentCode plus a five-digit number
    /// (e.g. "1-001-00001"); ParentCode is HeadCode plus a three-digit number ("1-001").
    /// TypeName is the parent's name (the account type) the account was created under.
    /// </summary>
    public class ChildAccount
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int ChildAccountId { get; set; }
        public int HeadCode { get; set; }
        public string GroupCode { get; set; }
        public string SubGroupCode { get; set; }
        public string ParentCode { get; set; }
        public string ChildCode { get; set; }
        public string ChildName { get; set; }
        public string Address { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal OpeningCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal OpeningGold { get; set; }
        public string Status { get; set; }
        public int AccountTypeId { get; set; }
        public string TypeName { get; set; }
        public string Description { get; set; }
        public int ShopId { get; set; }
        public DateTime? Deletedon { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Statement values sent along with an account; not stored.
        /// </summary>
        [NotMapped]
        public decimal OpCash { get; set; }
        [NotMapped]
        public decimal OpGold { get; set; }
        [NotMapped]
        public decimal Balance { get; set; }
        [NotMapped]
        public DateTime Date { get; set; }
        [NotMapped]
        public string VNO { get; set; }

        [NotMapped]
        public virtual AccountMaster AccountMasters { get; set; }
    }
}
