/*
 * Defines data-only shapes for a trading dashboard. TradingDashboardResponse carries a
 * TradingSummaryModel plus separate decimal figures. The summary holds dates, profits split into
 * OMR and USD, closed and running trade counts and quantities split by buying and selling,
 * customer counts, and per-trade profit extremes. Neither class computes anything.
 */
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web.Http;
using BCrypt.Net;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System.Net.Mail;
using WebAPI.Models;
using DAL;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using WebAPI.Providers;
using System.Web.Configuration;

namespace WebAPI.Controllers
{
    public class TradingDashboardResponse
    {
        public TradingSummaryModel Summary { get; set; }
        /// <summary>
        /// These counts are decimal while the summary's trade counts are int. int converts to
        /// decimal implicitly, so copying summary values in needs no cast, but copying back does.
        /// </summary>
        public decimal TotalTrades { get; set; }
        public decimal TodayTrades { get; set; }
        public decimal RunningTrades { get; set; }
        public decimal TodayRunningTrades { get; set; }
        public decimal YesterdayProfitOMR { get; set; }
        public decimal YesterdayProfitUSD { get; set; }
        public decimal CashInHand { get; set; }
    }

    public class TradingSummaryModel
    {
        public DateTime ReportDate { get; set; }
        public DateTime TodayDate { get; set; }
        public decimal OverallProfitOMR { get; set; }
        public decimal OverallProfitUSD { get; set; }
        public decimal TodayProfitOMR { get; set; }
        public decimal TodayProfitUSD { get; set; }
        public decimal AvgProfitPerTradeOMR { get; set; }
        public int TotalClosedTrades { get; set; }
        public int TodayClosedTrades { get; set; }
        public int RunningBuyingTrades { get; set; }
        public int RunningSellingTrades { get; set; }
        public decimal RunningBuyingQty { get; set; }
        public decimal RunningSellingQty { get; set; }
        public int TodayRunningBuyingTrades { get; set; }
        public int TodayRunningSellingTrades { get; set; }
        public decimal TotalClosedBuyingQty { get; set; }
        public decimal TotalClosedSellingQty { get; set; }
        public decimal TodayClosedBuyingQty { get; set; }
        public decimal TodayClosedSellingQty { get; set; }
        public int TotalCustomers { get; set; }
        public int TodayCustomers { get; set; }
        public decimal MinProfitTradeOMR { get; set; }
        public decimal MaxProfitTradeOMR { get; set; }
    }
}
