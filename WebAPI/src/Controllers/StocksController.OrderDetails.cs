/*
 * Serves one pending order line, looked up by its tag within the caller's branch, with its design,
 * item, images and stone details filled in from the same database context. It also offers a helper
 * that re-saves an image file as JPEG at quality 50. The endpoint first resolves the signed-in
 * user's branch, then loads the order, then attaches related rows one query at a time. Failures
 * become HTTP responses: a missing order gives 400 and any exception gives 500.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using AutoMapper;
using BusinesEntities;
using WebAPI.Models;
using DAL;
using Microsoft.AspNet.Identity;
using System.Drawing;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        private SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DALHelper.ConnectionString);
        private ApplicationDbContext db = new ApplicationDbContext();
        private List<Voucher> VouchersEntryList = new List<Voucher>();

        [Authorize]
        [HttpGet]
        [Route("api/stocks/getOrderDetails")]

        public HttpResponseMessage getOrderDetails(string tag)
        {

            try

            {
                string userId = User.Identity.GetUserId();
                // SingleOrDefault yields 0 when no user row matches, so the order query below then
                // only finds orders whose BranchId is 0.
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                OrderDetail orderDetails = new OrderDetail();
                List<OrderStoneDetail> sd = new List<OrderStoneDetail>();
                orderDetails.OrderStoneDetails = new List<OrderStoneDetail>();

                // Only the first pending row with this tag in the user's branch is taken, so a tag
                // that exists only in another branch or with another status gets the same 400 as
                // an unknown tag.
                orderDetails = db.OrderDetails.Where(a => a.LineItemId == tag && a.Status == "Pending" && a.BranchId == branchId).FirstOrDefault();

                if (orderDetails == null)
                {
                   return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "order tag not found" });
                }


                orderDetails.Design = db.Designs.Where(a => a.id == orderDetails.DesignId).FirstOrDefault();
                orderDetails.Item = db.Items.Where(a => a.ItemId == orderDetails.ItemId).SingleOrDefault();
                orderDetails.OrderImages = db.OrderImages.Where(a => a.TagNo == orderDetails.LineItemId).ToList();
                // Stone details match by tag or by order number, so stones recorded against the
                // whole order also appear on every line of that order.
                orderDetails.OrderStoneDetails = db.OrderStoneDetails.Where(a => a.TagNo == orderDetails.LineItemId ||
                a.OrderNo == orderDetails.OrdersNo).ToList();

                foreach (var s in orderDetails.OrderStoneDetails)
                {

                    // Each lookup is its own query per stone, so a line with 3 stones issues 15
                    // extra queries.
                    s.StonesName = db.StonesNames.Where(a => a.StoneId == s.StoneId).SingleOrDefault();
                    s.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == s.StoneTypeId).SingleOrDefault();
                    s.StoneColor = db.StoneColors.Where(a => a.ColorId == s.ColorId).SingleOrDefault();
                    s.StoneCut = db.StoneCuts.Where(a => a.CutId == s.CutId).SingleOrDefault();
                    s.StoneClearity = db.StoneClearities.Where(a => a.ClearityId == s.ClearityId).SingleOrDefault();

                    sd.Add(s);
                }
                return Request.CreateResponse(HttpStatusCode.OK, orderDetails);
            }
            catch (Exception e)
            {
                // Only a generic message is returned; the exception details are not sent to the
                // client.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        internal static void CompressJpeg(string sourcePath, string destinationPath)
        {
            using (var image = System.Drawing.Image.FromFile(sourcePath))
            {
                var encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
                // Quality runs from 0 to 100, so 50 trades image detail for a smaller file.
                encoderParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);

                var jgpEncoder = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders()
                    .FirstOrDefault(codec => codec.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);

                // When no codec matches the JPEG format, nothing is written to destinationPath and
                // no error is raised.
                if (jgpEncoder != null)
                {
                    image.Save(destinationPath, jgpEncoder, encoderParams);
                }
            }
        }
    }
}
