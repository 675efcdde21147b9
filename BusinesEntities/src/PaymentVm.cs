/*
 * Container for a payment's gold, currency, cheque and online detail lists and two ChildAccount
 * references, all NotMapped; Order.paymentVm holds one.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BusinesEntities
{
    public  class PaymentVm
    {
        /// <summary>
        /// The lists are not created here, so each starts null and must be assigned before items
        /// are added.
        /// </summary>
        [NotMapped]
        public virtual List<GoldDetail> GoldDetails { get; set; }

        [NotMapped]
        public virtual List<CurrencyDetail> CurrencyDetails { get; set; }

        [NotMapped]
        public virtual List<ChequeDetail> ChequeDetails { get; set; }
        
        [NotMapped]
        public virtual List<OnlineDetail> OnlineDetails { get; set; }

        [NotMapped]
        public virtual ChildAccount ChildAccount { get; set; }

        [NotMapped]
        public virtual ChildAccount JvChlidAccount { get; set; }

    }
        
}
