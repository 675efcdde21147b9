/*
 * Header of a stock-check scan, keyed by ScanId and tied to a check through StockCheckNo, with
 * date, status, branch and user. Its ScanDetails list is NotMapped, and each ScanDetail holds its
 * own ScanId of the same long type.
 */
using BusinesEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class Scan
    {
        [Key]
        public long ScanId { get; set; }
        public long StockCheckNo { get; set; }
        public DateTime ScanDate { get; set; }
        public string Status { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public virtual List<ScanDetail> ScanDetails { get; set; }
    }
}
