/*
 * Holds one stone entry for a purchase: stone weight, quantity, rate and price, with a stone type
 * id. The row joins a purchase through the nullable PurchaseId and a PurchaseLineCode string. The
 * NotMapped type name and stone objects are not stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class PurchaseStoneDetail
    {
        [Key]
        public int PurchaseStoneDetailId { get; set; }
        /// <summary>
        /// Nullable, unlike PurchaseDetail.PurchaseId, so a stone row can be stored with no
        /// purchase id.
        /// </summary>
        public Int32? PurchaseId { get; set; }
        public string PurchaseLineCode { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StoneWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Rate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Price { get; set; }
        public int StoneTypeId { get; set; }
        public DateTime Createdon { get; set; }
        public int BranchId { get; set; }
        public string UserId { get; set; }

        [NotMapped]
        public string StoneTypeName { get; set; }
        [NotMapped]
        public virtual StonesType StonesTypes { get; set; }
        [NotMapped]
        public virtual StonesName StonesName { get; set; }




    }
}
