/*
 * Serves order lookups and records stock sales. getOrderList picks a set of orders based on the
 * accCode value and returns their order and bill numbers. eSales marks each posted tag's stock row
 * as sold and adds a sales detail copied from the posted item. Both methods use the shared db
 * context and answer any exception with a 500 response.
 */
using AutoMapper;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getOrderList")]
        public HttpResponseMessage getOrderList(string accCode)
        {
            try
            {
                var list = new Object();
                var ordersNo = new List<int>();
                // The literal text "null", not a null reference, selects the stock-driven listing;
                // a real null accCode throws here and ends in the 500 response.
                if (accCode.Equals("null"))
                {
                    var builder = new SqlConnectionStringBuilder(DAL.DALHelper.ConnectionString);
                    // Gives the sorted, distinct order numbers of stock still available for an
                    // order; for example, stock rows with OrderNo 7, 3, 7 give [3, 7].
                    ordersNo = db.Stocks.Where(a => a.ItemFor == "Order" && a.Status == "Available").Select(a => (int)a.OrderNo).OrderBy(a => a).Distinct().ToList();
                    // For these two catalog names the stock list is not used: the result is orders
                    // marked Ready that have no sale row yet.
                    if (builder.InitialCatalog.Contains("pellevio") || builder.InitialCatalog.Contains("lanbenex"))
                    {
                        list = db.Orders
                            .Where(a => a.Status == "Ready" && db.Sales.Any(s => s.OrderNo == a.OrderNo) != true)
                            .Select(a => new { OrdersNo = a.OrdersNo, OrderNo = a.OrderNo, BillNo = a.BillNo })
                            .ToList();
                    }
                    else
                    {
                        // Contains on the in-memory list lets the query keep only orders whose
                        // number is in that list.
                        list = db.Orders.Where(a => ordersNo.Contains(a.OrderNo)).Select(a => new { OrdersNo = a.OrdersNo, OrderNo = a.OrderNo, BillNo = a.BillNo }).ToList();
                    }

                }
                else if (accCode.Equals("worker"))
                {
                    // "worker" returns every pending order, whatever its account.
                    list = db.Orders.Where(a => a.Status == "Pending").Select(a => new { OrdersNo = a.OrdersNo, OrderNo = a.OrderNo, BillNo = a.BillNo }).ToList();

                }
                else
                {
                    // Any other value is taken as an account number, and only that account's
                    // pending orders are returned.
                    list = db.Orders.Where(a => a.AccountNo == accCode && a.Status == "Pending").Select(a => new { OrdersNo = a.OrdersNo, OrderNo = a.OrderNo, BillNo = a.BillNo }).ToList();

                }
                return Request.CreateResponse(HttpStatusCode.OK, new { message = "data fetched successfully", orders = list });

            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/sale/e-Sales")]
        public HttpResponseMessage eSales(List<Stock> stock)
        {
            var conn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);

            using (conn)
            {
                try
                {
                    conn.Open();
                    var userId = User.Identity.GetUserId();
                    var BranchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                    var sales = new List<SalesDetail>();

                    // A null body is treated as an empty list, so the call still answers OK and
                    // changes nothing.
                    foreach (var item in stock ?? new List<Stock>())
                    {

                        var sale = new SalesDetail();


                        var stockToUpdate = db.Stocks.Where(a => a.TagNo == item.TagNo && a.Status == "Available" | a.Status == "SoldOut").FirstOrDefault();

                        // Tags with no matching stock row are skipped without any error.
                        if (stockToUpdate != null)
                        {
                            stockToUpdate.Status = "SoldOut";
                            stockToUpdate.SaleDate = DateTime.Now;
                            var configure = new MapperConfiguration(cfg => { cfg.CreateMap<Stock, SalesDetail>(); });

                            var mapper = configure.CreateMapper();

                            // The sales detail is filled from the posted item, copying properties
                            // that have the same name.
                            sale = mapper.Map<SalesDetail>(item);
                            db.Set<SalesDetail>().Add(sale);
                            // Saving inside the loop commits each item on its own, so if a later
                            // item fails, the earlier ones stay sold.
                            db.SaveChanges();
                        }

                    }


                    return Request.CreateResponse(HttpStatusCode.OK, "Order Placed Successfully");
                }
                catch (Exception ex)
                {
                    // The exception's message is sent back in the response body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = ex.Message });
                }
            }
        }
    }
}
