/*
 * Lookup row for a stone clarity, keyed by ClearityId with a name. The update and isItemUsed
 * fields are NotMapped and exist only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class StoneClearity
    {
        [Key]
        public Int32 ClearityId { get; set; }
        public string ClearityName { get; set; }

        /// <summary>
        /// Neither NotMapped field is saved, so both return to 0 and false after a reload.
        /// </summary>
        [NotMapped]
        public int update { get; set; }
        [NotMapped]
        public bool isItemUsed { get; set; }
    }
}
