using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    /// <summary>
    /// A bank; BankName is stored upper-case by BanksController.
    /// </summary>
    public class Bank
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int BankId { get; set; }
        public string BankName { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Set on lists to tell the client the bank is in use and cannot be deleted.
        /// </summary>
        [NotMapped]
        public bool isItemUsed { get; set; }
        [NotMapped]
        public int update { get; set; }
    }
}
