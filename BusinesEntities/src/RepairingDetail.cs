/*
 * Describes one item within a repair job: worker and salesman codes, received and repair weights,
 * rate and price, Lacker, making, stone and repair charges, and a total price. RepairingId ties
 * the row to a Repairing by value only. The two ChildAccount objects are NotMapped and so are not
 * stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public class RepairingDetail
    {
        [Key]
        public int RepairingDetailId { get; set; }
        public int RepairingId { get; set; }

        /// <summary>
        /// LineItemId is a string, not a numeric key; the numeric key is RepairingDetailId.
        /// </summary>
        public string LineItemId { get; set; }

        public string ItemName { get; set; }

        public string WorkerChildCode { get; set; }

        public string WorkerReceiveSalesMen { get; set; }

        public DateTime CreatedOn { get; set; }


        /// <summary>
        /// Like CreatedOn, WorkerReceiveDate is non-nullable and reads DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime WorkerReceiveDate { get; set; }


        public string Karat { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Qty { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ReceivedWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RepairWeight { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal ItemRate { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal ItemPrice { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Lacker { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal Making { get; set; }

        [DecimalPrecision(18, 3)]
        public decimal StoneWeight { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal StonePrice { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal RepairCharges { get; set; }
        [DecimalPrecision(18, 3)]
        public decimal TotalPrice { get; set; }

        public string Description { get; set; }

        public string GoldRateType { get; set; }

        /// <summary>
        /// Starts at "repairing", the same initial value as Repairing.Status, so a new job and its
        /// lines agree until one of them is changed.
        /// </summary>
        public string Status { get; set; } = "repairing";
        [NotMapped]
        public virtual ChildAccount WorkerChildAccount { get; set; }

        [NotMapped]
        public virtual ChildAccount SalesMenChildAccount { get; set; }
    }
}
