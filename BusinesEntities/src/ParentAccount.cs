/*
 * Parent account row keyed by ParentAccountId, carrying a HeadCode of the same name and type as
 * HeadAccount.HeadCode.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class ParentAccount
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int ParentAccountId { get; set; }
        public int HeadCode { get; set; }
        public string ParentCode { get; set; }
        public string ParentName { get; set; }

        /// <summary>
        /// NotMapped, so GroupCode and SubGroupCode are not stored with the row.
        /// </summary>
        [NotMapped]
        public string GroupCode { get; set; }

        [NotMapped]
        public string SubGroupCode { get; set; }
    }
}
