/*
 * Repairing holds one repair job: customer and salesmen codes, receive and delivery dates, totals,
 * discount and the cash side of payment and balance, with its detail lines kept outside the stored
 * columns. updateRepairStatus is a smaller input shape for closing a job by repairNo, with a
 * discount and the cash received. The two classes start from different status strings: a new
 * Repairing begins as "repairing" and an update request as "repaired", unless set otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class Repairing
    {
        [Key]
        public int RepairingId { get; set; }
        public int RepairingNo { get; set; }

        public string ChildCode { get; set; }

        public string CustReceiveSalesMen { get; set; }

        public string CustDeliverSalesMen { get; set; }
        public string BillBookNo { get; set; }
        /// <summary>
        /// CreatedOn, ReceiveDate and DeliveryDate are non-nullable and read DateTime.MinValue when
        /// left unset.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public DateTime ReceiveDate { get; set; }
        public DateTime DeliveryDate { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal TotalQty { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalGoldPrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal DiscountPerc { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal Discount { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal BillinCash { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal CashReceive { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal CashPayment { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RemainingCashBalance { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal CashBalance { get; set; }

        public string Status { get; set; } = "repairing";

        /// <summary>
        /// These ChildAccount objects are NotMapped; only the string codes above are stored, so
        /// these stay null unless code fills them.
        /// </summary>
        [NotMapped]
        public virtual ChildAccount ChildAccount { get; set; }
        [NotMapped]
        public virtual ChildAccount CustReceiveSalesMens { get; set; }
        [NotMapped]
        public virtual ChildAccount CustDeliverSalesMens { get; set; }

        [NotMapped]
        public virtual ChildAccount SaleMenChildAccount { get; set; }

        /// <summary>
        /// RepairingDetails is NotMapped, so the lines are not saved through this list; each
        /// RepairingDetail points back by its RepairingId value.
        /// </summary>
        [NotMapped]
        public virtual List<RepairingDetail> RepairingDetails { get; set; }

        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }
    }

    public class updateRepairStatus
    {
        /// <summary>
        /// An int cannot be null, so Required passes for any value, including 0 when repairNo is
        /// missing from the input.
        /// </summary>
        [Required]
        public int repairNo { get; set; }
        public decimal discount { get; set; }
        public decimal cashReceive { get; set; }

        public string status { get; set; } = "repaired";

        [NotMapped]
        public virtual ChildAccount CustDeliverSalesMens { get; set; }

        [NotMapped]
        public virtual List<RepairingDetail> RepairingDetails { get; set; }

        [NotMapped]
        public virtual PaymentVm paymentVm { get; set; }
    }
}
