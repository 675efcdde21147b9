using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A kind of party (Customer, Supplier, ...). Each type has a ParentAccount of the same name
    /// under HeadCode, and the child accounts of its parties are made under that parent.
    /// </summary>
    public class AccountType
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int AccountTypeId { get; set; }
        public string Name { get; set; }
        public int HeadCode { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }

        [NotMapped]
        public int update { get; set; }
    }
}
