/*
 * Holds three decimal totals (available weight, profit or loss, and gold payment) with no
 * behaviour.
 */
using BusinesEntities;
using System.Web;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class WeightProfitData
    {
        public decimal TotalAvailableWeight { get; set; }
        public decimal TotalProfitLoss { get; set; }
        public decimal GoldPayment { get; set; }
    }

   
}
