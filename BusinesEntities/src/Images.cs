/*
 * Image row for a tag number. ImageTempPath and IsTemp are NotMapped, so they hold in-memory state
 * only and are never written to the store.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class Images
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int ImageId { get; set; }
        public string TagNo { get; set; }
        public string ImageName { get; set; }
        [NotMapped]
        public string ImageTempPath { get; set; }
        public bool IsMain { get; set; }
        /// <summary>
        /// Nullable, so an image row may exist without a StockId.
        /// </summary>
        public int? StockId { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
        [NotMapped]
        public bool IsTemp { get; set; }
    }
}
