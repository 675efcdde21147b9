/*
 * Builds the HTML body of an order-confirmation email for a sale and returns it as an
 * AlternateView with each item's main product image embedded inline. Customer fields are
 * HTML-encoded first and a header and table head are written. Then each sales detail adds one
 * table row, and its main image is looked up by tag number through the controller's db context. A
 * found image becomes a LinkedResource whose content ID the row's img tag points to. A footer with
 * the sale total, customer details and brand contact details closes the body, and the collected
 * images are attached to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net.Http;
using System.Web.Http;
using BusinesEntities;
using DAL;
using WebAPI.Models;
using System.Data.Entity;
using Newtonsoft.Json.Linq;
using System.Web;

using System.Security.Cryptography;
using Microsoft.Owin.Security.OAuth;

using Newtonsoft.Json;
using System.Web.Http.Results;
using WebAPI.Providers;
using Microsoft.Owin.Cors;
using System.Web.UI;

using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System.Security.Claims;
using Microsoft.Owin.Security;
using System.Net.Http.Headers;
using System.Web.UI.HtmlControls;
using static System.Web.UI.HtmlControls.HtmlTableRow;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.Drawing.Chart;
using System.Xml.Serialization;
using AutoMapper;
using System.Net.Mail;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing;
using System.Security.Principal;
using OfficeOpenXml;
using System.Data.Common;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Net.Mime;
using System.Web.Script.Serialization;
namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {

        List<Voucher> VouchersEntryList = new List<Voucher>();
        List<SalesStoneDetail> StonesDetailsTemp = new List<SalesStoneDetail>();
        Dictionary<int, long> LocalTagMax = new Dictionary<int, long>();
        Dictionary<int, int> LocalTagDigit = new Dictionary<int, int>();
        AccountDAL ac = new AccountDAL();

        /// <summary>
        /// Exception type whose ToString returns the same fixed text whatever message or inner
        /// exception it carries.
        /// </summary>
        private class MyExp : Exception
        {
            public override string ToString()
            {
                return " Value is Blank or Invalid";
            }
        }



        /// <summary>
        /// The sale must have ChildAccounts.AccountMasters loaded, since every customer field is
        /// read from it. HttpContext.Current is needed to map image paths, so this must run inside
        /// a web request.
        /// </summary>
        public System.Net.Mail.AlternateView GetHtmlEmailWithImages(string title, List<SalesDetail> salesDetails, Sale sale, dynamic deliveryData)
        {
            try
            {
                // Encoded so that characters such as < or & in stored values show as text instead
                // of breaking the markup.
                var customerName = HttpUtility.HtmlEncode(sale.ChildAccounts.AccountMasters.Name);
                var OrderNo = sale.OrderNo.ToString();
                // Gives a two-digit day, the abbreviated month name from the current culture and a
                // four-digit year.
                var OrderDate = sale.SalesDate.ToString("dd MMM yyyy");

                // HTML formatted body
                string body = $@"
        <div style='font-family:Segoe UI, sans-serif; font-size:15px; color:#333; line-height:1.6; padding:20px; background-color:#f9f9f9;'>
            <div style='max-width:800px; margin:0 auto; background-color:#fff; padding:30px; border-radius:10px; box-shadow:0 2px 8px rgba(0,0,0,0.1);'>

                <h2 style='color:#bf151c; font-weight:bold;'>Order Confirmation</h2>
                <p>Dear <strong style='text-transform: capitalize;'>{customerName}</strong>,</p>

                <p>Thank you for placing an order with <strong style='color:#bf151c;'>{DALHelper.BrandName}</strong>.<br>
                We are pleased to confirm the receipt of your order <strong>#{OrderNo}</strong>, dated <strong>{OrderDate}</strong>.</p>

                <p>Your order is now being processed and we will inform you once it is ready for dispatch.</p>

                <h3 style='color:#333; border-bottom:1px solid #ddd; padding-bottom:5px;'>Order Summary</h3>
                <table style='width:100%; border-collapse:collapse; font-size:14px; margin:20px 0;'>
                    <thead>
                        <tr style='background-color:#bf151c; color:white;'>
                            <th style='padding:10px; border:1px solid #ddd;'>Image</th>
                            <th style='padding:10px; border:1px solid #ddd;'>Product</th>
                            <th style='padding:10px; border:1px solid #ddd;'>Code</th>
                            <th style='padding:10px; border:1px solid #ddd;'>Size</th>
                            <th style='padding:10px; border:1px solid #ddd;'>Price</th>
                        </tr>
                    </thead>
                    <tbody>";

                // Store links to linked images
                List<LinkedResource> imageAttachments = new List<LinkedResource>();

                decimal totalPrice=default;
                // Row counter that makes each image's content ID unique within the email.
                int i = 0;

                // Rows follow list order. An empty list leaves a table with only the header and
                // the total row.
                foreach (var row in salesDetails)
                {
                    // fetch the image
                    var dd = db.Images
                        .FirstOrDefault(a => a.TagNo.ToUpper() == row.TagNo.ToUpper() && a.IsMain == true);
                    // The counter goes up for every row, even one without an image, so the third
                    // row always gets "img2".
                    var cid = $"img{i++}";
                  
                    string itemImageTag = "";
                    // With no main image the row's image cell stays empty.
                    if (dd != null)
                    {
                        // The file is read from the application's Image folder and is always
                        // labelled image/jpeg, whatever its real format.
                        var imageResource = new LinkedResource(HttpContext.Current.Server.MapPath("~/Image/" + dd.ImageName), "image/jpeg")
                        {
                            ContentId = cid,
                            TransferEncoding = System.Net.Mime.TransferEncoding.Base64
                        };
                        imageAttachments.Add(imageResource);
                        // The cid: URL makes the mail client show the linked resource whose
                        // ContentId equals this value.
                        itemImageTag = $"<img src='cid:{cid}' style='max-height:60px; max-width:60px; border-radius:8px;' />";
                    }

                    // The price cell shows the row's TotalPrice as a number, without encoding.
                    body += $@"
                <tr>
                    <td style='padding:10px; border:1px solid #ddd; text-align:center;'>{itemImageTag}</td>
                    <td style='padding:10px; border:1px solid #ddd; text-align:center;'>{HttpUtility.HtmlEncode(row.MakingType ?? row.ItemName)}</td>
                    <td style='padding:10px; border:1px solid #ddd; text-align:center;'>{HttpUtility.HtmlEncode(row.TagNo)}</td>
                    <td style='padding:10px; border:1px solid #ddd; text-align:center;'>{HttpUtility.HtmlEncode(row.ItemSize)}</td>
                    <td style='padding:10px; border:1px solid #ddd; text-align:center;'>{row.TotalPrice}</td>

                </tr>";

                decimal amt;
                // ItemPrice is parsed from its string form, and values that fail to parse add
                // nothing.
                if (decimal.TryParse(row.ItemPrice.ToString(), out amt))
                {
                    totalPrice += amt;
                }

            }


                // The Total cell is filled from sale.TotalPrice.
                body += $@"

            <tr style='background-color:#f0f0f0; font-weight:bold;'>
                <td colspan='3' style='padding:10px; text-align:right; border:1px solid #ddd;'>Total:</td>
                <td colspan='2' style='padding:10px; text-align:center; border:1px solid #ddd;'>{sale.TotalPrice}</td>
            </tr>
            </tbody>
        </table>

        <h3 style='color:#333;'>Customer Information</h3>
        <p style='border:1px solid black' >
            <strong>Name:</strong> {customerName}<br>
            <strong>Email:</strong> {HttpUtility.HtmlEncode(sale.ChildAccounts.AccountMasters.Email)}<br>
            <strong>Mobile:</strong> {HttpUtility.HtmlEncode(sale.ChildAccounts.AccountMasters.MobileNo)}<br>
            <strong>Address:</strong> {HttpUtility.HtmlEncode(sale.ChildAccounts.AccountMasters.Address)}<br>
            <strong>City:</strong> {HttpUtility.HtmlEncode(sale.ChildAccounts.AccountMasters.House)}<br>

        </p>

        <p>We'll send you another email with tracking information once your order ships.<br>
        Delivery times are estimates and can vary.</p>

        <h3 style='color:#333;'>Contact Us</h3>
        <p>
            <strong>Email:</strong> <a href='mailto:{DALHelper.OwnerEmail}'>{DALHelper.OwnerEmail}</a><br>
            <strong>Mobile:</strong> {DALHelper.PhoneNo}
        </p>

        <p>
            Thank you for your business!<br><br>
            Best regards,<br>
            <strong>{DALHelper.BrandName}</strong><br>
            {DALHelper.BrandAddress}
        </p>

        </div>
        </div>";

                // Passing null for the encoding lets System.Net.Mail choose the body's charset.
                AlternateView htmlView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");

                // Each resource is attached to the same view that holds the matching cid
                // references, which is what lets the images show inline.
                foreach (var img in imageAttachments)
                {
                    htmlView.LinkedResources.Add(img);
                }

                return htmlView;

            }
            catch (Exception tr)
            {
                // Rethrows so that the caller gets any lookup, file or null-reference failure.
                throw tr;
            }
        }
    }



      
   
}
