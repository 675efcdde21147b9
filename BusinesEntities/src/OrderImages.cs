/*
 * Image row for an order tag, linked by a nullable OrderId. ImageTempPath, IsTemp and isNew are
 * NotMapped and so live only in memory.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class OrderImages
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int OrderImageId { get; set; }
        public string TagNo { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// Order.OrderDetailsSingleForPrint uses the first image with this set as the detail's
        /// print image.
        /// </summary>
        public bool IsMain { get; set; }
        public int? OrderId { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
        [NotMapped]
        public string ImageTempPath { get; set; }
        [NotMapped]
        public bool IsTemp { get; set; }
        [NotMapped]
        public bool isNew { get; set; }
    }
}
