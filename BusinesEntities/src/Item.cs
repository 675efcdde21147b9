/*
 * Item master row keyed by ItemId; MaxLength limits ItemName and Abbreviation to 50 characters
 * each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace BusinesEntities
{
    public class Item
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int ItemId { get; set; }

        [MaxLength(50)]
        public string ItemName { get; set; }

        [MaxLength(50)]
        public string Abbreviation { get; set; }

        public DateTime CreatedOn { get; set; }

        public int BranchId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// update and isItemUsed are NotMapped, so they carry in-memory state only and are not
        /// restored when the row is loaded again.
        /// </summary>
        [NotMapped]
        public int update { get; set; }

        [NotMapped]
        public bool isItemUsed { get; set; }

    }
}
