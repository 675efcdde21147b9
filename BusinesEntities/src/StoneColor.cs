/*
 * Lookup row for a stone color, keyed by ColorId with a name. The update and isItemUsed fields are
 * NotMapped and exist only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class StoneColor
    {
        [Key]
        public Int32 ColorId { get; set; }
        public string ColorName { get; set; }

        /// <summary>
        /// Neither NotMapped field is saved, so both return to 0 and false after a reload.
        /// </summary>
        [NotMapped]
        public int update { get; set; }
        [NotMapped]
        public bool isItemUsed { get; set; }
    }
}
