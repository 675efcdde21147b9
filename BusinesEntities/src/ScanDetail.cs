/*
 * One scanned tag within a scan, holding a ScanId of the same long type as Scan's key, plus the
 * tag, item id, weights, waste, quantity, pieces, karat, description, date and status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities 
{
    public class ScanDetail
    {
        [Key]
        public long Id { get; set; }
        public long ScanId { get; set; }
        public string TagNo { get; set; }
        public int ItemId { get; set; }
        /// <summary>
        /// The amounts keep three decimal places, so a value such as 12.345 is held exactly.
        /// </summary>
        [DecimalPrecision(18, 3)]
        public decimal NetWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePerGm { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal WastePercent { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
       /// <summary>
       /// Pieces is a decimal with the same precision as the weights, not an integer count.
       /// </summary>
       [DecimalPrecision(18, 3)]
        public decimal Pieces { get; set; }
        public string Karat { get; set; }
        public string Description { get; set; } 
        public DateTime ScanDate { get; set; }
        public string Status { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }
    } 
}
