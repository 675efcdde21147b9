/*
 * Builds the HTML body of an order confirmation email for one sale: a greeting, an itemised
 * product table, delivery charges and a grand total, the customer's contact details, and the
 * brand's contact footer. GetHtmlTable reads the customer through the sale's
 * ChildAccounts.AccountMasters navigation, the line items from the given list, and delivery fields
 * from the first element of the dynamic deliveryData. It also queries db for each item's main
 * image. Images are referenced by Content-ID, so the message carrying this body needs parts with
 * matching IDs for them to display.
 */
using BusinesEntities;

using DAL;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web.Http;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {

        /// <summary>
        /// Preconditions: salesDetails must be non-null, deliveryData must be indexable at [0], and
        /// sale.ChildAccounts.AccountMasters must be reachable. If any of these fails, the
        /// exception is caught and the method returns null rather than a partial body.
        /// </summary>
        public string GetHtmlTable(string title, List<SalesDetail> salesDetails, Sale sale, dynamic deliveryData)
        {
            try
            {


                // Customer-entered text is HTML-encoded so that characters such as < or & display
                // literally instead of being read as markup.
                var customerName = WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.Name));
                var orderNo = sale.OrderNo.ToString();
                // The format gives a two-digit day, an abbreviated month name from the current
                // culture and a four-digit year.
                var saleDate = sale.SalesDate.ToString("dd MMM yyyy");
                var receivingDate = "";
                // Despite its name, receivingDate collects up to three optional lines: receiving
                // date, CNIC/Passport and country. Each line is appended only when its value is
                // not blank and ends with its own <br>. If all three are blank, nothing is added
                // to the details cell.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(deliveryData[0].ReceivingDate)))
                {
                    receivingDate += string.Format("<strong>Receiving Date:</strong> {0}<br>", WebUtility.HtmlEncode(Convert.ToString(deliveryData[0].ReceivingDate)));
                }
                if (!string.IsNullOrWhiteSpace(Convert.ToString(deliveryData[0].CNICPASSPORT)))
                {
                    receivingDate += string.Format("<strong>CNIC/Passport:</strong> {0}<br>", WebUtility.HtmlEncode(Convert.ToString(deliveryData[0].CNICPASSPORT)));
                }
                if (!string.IsNullOrWhiteSpace(Convert.ToString(deliveryData[0].CountryName)))
                {
                    receivingDate += string.Format("<strong>Country:</strong> {0}<br>", WebUtility.HtmlEncode(Convert.ToString(deliveryData[0].CountryName)));
                }
                // The verbatim interpolated string uses single-quoted attributes, so no quote
                // escaping is needed. The header defines four columns, while each item row below
                // adds a fifth cell for the image.
                var tableBody = $@"
        <div style='font-family:Arial, sans-serif; font-size:14px; color:#333; line-height:1.6;'>
            <p>Dear {customerName},</p>

            <p>
                Thank you for placing an order with <strong style='color:#bf151c;'>{DALHelper.BrandName}</strong>.<br>
                We are pleased to confirm the receipt of your order <strong>#{orderNo}</strong>, dated <strong>{saleDate}</strong>.
            </p>

            <p>Your order is now being processed and we will inform you once it is ready for dispatch.</p>

            <p><strong>Here's a quick summary of your order:</strong></p>

            <!-- Order Summary Table -->
            <table style='border-collapse:collapse; width:100%; margin-bottom:20px; font-size:14px;'>
                <thead>
                    <tr style='background-color:#bf151c; color:white;'>
                        <th style='padding:10px; border:1px solid #ccc;'>Product</th>
                        <th style='padding:10px; border:1px solid #ccc;'>Code</th>
                        <th style='padding:10px; border:1px solid #ccc;'>Size</th>
                        <th style='padding:10px; border:1px solid #ccc;'>Price</th>
                    </tr>
                </thead>
                <tbody>";

                decimal totalPrice = 0;

                // Each entry in salesDetails becomes one table row, in list order. An empty list
                // leaves only the header and the charge rows.
                foreach (var row in salesDetails)
                {
                    var imageId = "img" + 1.ToString();
                    var image = db.Images.Where(a => a.TagNo.ToUpper() == row.TagNo.ToUpper() && a.IsMain == true).FirstOrDefault();
                    // The product cell shows MakingType and falls back to ItemName only when
                    // MakingType is null. An empty string is still shown as-is.
                    tableBody += $@"
                    <tr>
                        <td style='padding:8px; border:1px solid #ccc; text-align:center;'>{row.MakingType ?? row.ItemName}</td>
                        <td style='padding:8px; border:1px solid #ccc; text-align:center;'>{row.TagNo}</td>
                        <td style='padding:8px; border:1px solid #ccc; text-align:center;'>{row.ItemSize}</td>
                        <td style='padding:8px; border:1px solid #ccc; text-align:center;'>{row.TotalPrice}</td>
                        <td><img style='width:60px;height:60px' src='cid:{imageId}'/></td>
                    </tr>";

                    if (decimal.TryParse(row.ItemPrice.ToString(), out decimal price))
                    {
                        totalPrice += price;
                    }
                }

                // The summary rows read DeliveryCharges from the dynamic deliveryData, so the + in
                // Total is bound at runtime by the operands' actual types. For example, a
                // sale.TotalPrice of 5000 and numeric DeliveryCharges of 250 give a Total of 5250.
                tableBody += $@"
                    <tr style='background-color:#f0f0f0; font-weight:bold;'>
                        <td colspan='3' style='padding:10px; border:1px solid #ccc; text-align:right;'>Delivery Charges:</td>
                        <td style='padding:10px; border:1px solid #ccc; text-align:center;'>{deliveryData[0].DeliveryCharges}</td>
                    </tr>
                    <tr style='background-color:#f0f0f0; font-weight:bold;'>
                        <td colspan='3' style='padding:10px; border:1px solid #ccc; text-align:right;'>Total:</td>
                        <td style='padding:10px; border:1px solid #ccc; text-align:center;'>{sale.TotalPrice + deliveryData[0].DeliveryCharges}</td>
                    </tr>
                </tbody>
            </table>

            <p><strong>All info customer has provided:</strong></p>

            <table style='width:100%; border-collapse:collapse; font-size:14px; margin-bottom:20px;'>
                <tr>
                    <td style='padding:10px; border:1px solid #ccc;'>
                        <strong>Name:</strong> {WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.Name))}<br>
                        <strong>Email:</strong> {WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.Email))}<br>
                        <strong>Mobile:</strong> {WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.MobileNo))}<br>
                        <strong>Address:</strong> {WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.Address))}<br>
                        <strong>City:</strong> {WebUtility.HtmlEncode(Convert.ToString(sale.ChildAccounts.AccountMasters.House))}<br>
                        {receivingDate}
                    </td>
                    <td>
                          <img src='cid:MyImage' />
                    </td>
                </tr>
            </table>

            <p>
                We'll send you another email with tracking information once your order ships.<br>
                Delivery times are estimates and can vary due to any reason.
            </p>

            <p>
                In the meantime, if you have any questions or concerns, please don't hesitate to contact us at:
            </p>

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
        </div>";


                // The returned string is the full email body, including greeting and footer, not
                // just the table.
                return tableBody;

            }
            catch (Exception ex)
            {
                // Any failure, such as an empty deliveryData or a sale without an account, yields
                // null. Callers must check for null before using the result as a mail body.
                return null;

            }
        }


    }
}
