/*
 * Converts uploaded product images into resized JPEG files in the site's Temp folder, and deletes
 * them from there again. The upload endpoint reads the posted productImage file and scales it down
 * to fit inside 1024x1024 when it is larger. It saves the result under a generated name and
 * returns that name with a site-relative URL. The delete endpoint removes one named file from
 * Temp, or every file in it. Both endpoints map folders through the current HTTP context and
 * rethrow any exception. Two helpers post a destroy request to the Cloudinary API and wrap a
 * fixed-size Bitmap resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using WebAPI.Models;


namespace WebAPI.Controllers
{
    public class RateMastersController : ApiController
    {

        /// <summary>
        /// Cloudinary settings; the key and secret are sent as form fields by
        /// DeleteImageFromCloudinary.
        /// </summary>
        private readonly static string CloudinaryApiUrl = "https://api.cloudinary.com/v1_1/YOUR_CLOUD_NAME/image/upload";
        private readonly static string CloudinaryApiKey = "YOUR_CLOUDINARY_API_KEY";
        private readonly static string CloudinaryApiSecret = "YOUR_CLOUDINARY_API_SECRET";
        private readonly static string CloudinaryCloudName = "YOUR_CLOUD_NAME";
        private readonly static string UploadPreset = "Webp_Converter";

        ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [AcceptVerbs("GET", "POST")]
        [Route("api/stocks/upload")]

        public async Task<IHttpActionResult> Index()
        {
            try
            {
                string fileName = null;
                // The file must come as a multipart field named productImage; a missing or empty
                // file gets a JSON error body, not an HTTP error status.
                HttpPostedFile file = HttpContext.Current.Request.Files["productImage"];

                if (file == null || file.ContentLength == 0)
                {
                    return Json(new { error = "No file uploaded." });
                }

                string ext = Path.GetExtension(file.FileName)?.ToLower();
                // The name keeps at most 10 characters of the original base name with spaces
                // turned into dashes, then a millisecond timestamp and a .jpg suffix, so "My Photo
                // 2.png" becomes "My-Photo-2" plus the timestamp plus ".jpg".
                fileName = new string(Path.GetFileNameWithoutExtension
                    (file.FileName).Take(10).ToArray()).Replace(" ", "-") + DateTime.Now.ToString("yyMMddHHmmssfff") + ".jpg";

                // CreateDirectory does nothing when Temp already exists, so the save below always
                // has a target folder.
                Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~/Temp/"));
                string path = HttpContext.Current.Server.MapPath("~/Temp/" + fileName);
                string imageUrl = "/Temp/" + fileName;

                // FromStream throws when the upload is not a readable image, and the catch block
                // rethrows that exception.
                using (var image = Image.FromStream(file.InputStream))
                {
                    int maxWidth = 1024; 
                    int maxHeight = 1024;

                    int newWidth = image.Width;
                    int newHeight = image.Height;

                    // Both sides are scaled by the smaller ratio to keep the aspect ratio; for
                    // 2048x1536 the ratios are 0.5 and about 0.667, so the result is 1024x768.
                    if (image.Width > maxWidth || image.Height > maxHeight)
                    {
                        float widthRatio = (float)maxWidth / image.Width;
                        float heightRatio = (float)maxHeight / image.Height;
                        float scale = Math.Min(widthRatio, heightRatio);

                        // The casts truncate, so a side may come out one pixel smaller than exact
                        // scaling would give.
                        newWidth = (int)(image.Width * scale);
                        newHeight = (int)(image.Height * scale);
                    }

                    // A new bitmap is drawn even when no scaling happens, so every upload is
                    // re-encoded as JPEG whatever its original format.
                    using (Bitmap resizedImage = new Bitmap(newWidth, newHeight))
                    {
                        using (Graphics g = Graphics.FromImage(resizedImage))
                        {
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            g.DrawImage(image, 0, 0, newWidth, newHeight);
                        }

                        // Compress and Save as JPEG
                        var jpgEncoder = ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                        if (jpgEncoder != null)
                        {
                            EncoderParameters encoderParams = new EncoderParameters(1);
                            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L); // Adjust quality (0-100)
                            resizedImage.Save(path, jpgEncoder, encoderParams);
                        }
                        else
                        {
                            // Without a matching codec the image is still saved as JPEG, but with
                            // the default quality setting.
                            resizedImage.Save(path, ImageFormat.Jpeg);
                        }
                    }
                }

                return Json(new { fileName = fileName, imageUrl = imageUrl, status = "success" });
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace.
                var inerr = ex.InnerException?.Message;
                throw;
            }
        }

        /// <summary>
        /// Sends the key, secret and public id as a form POST; EnsureSuccessStatusCode throws on a
        /// non-success reply, and the body that is read is not returned.
        /// </summary>
        private async Task DeleteImageFromCloudinary(string publicId)
        {
            using (var client = new HttpClient())
            {
                var deleteUrl = "https://api.cloudinary.com/v1_1/YOUR_CLOUD_NAME/image/destroy";
                var formData = new FormUrlEncodedContent(new[]
                {
            new KeyValuePair<string, string>("api_key", CloudinaryApiKey),
            new KeyValuePair<string, string>("api_secret", CloudinaryApiSecret),
            new KeyValuePair<string, string>("public_id", publicId)
        });

                var response = await client.PostAsync(deleteUrl, formData);
                response.EnsureSuccessStatusCode();

                var result = await response.Content.ReadAsStringAsync();
            }
        }
        /// <summary>
        /// The Bitmap constructor stretches the image to exactly the given size without keeping its
        /// aspect ratio.
        /// </summary>
        public static Image resizeImage(Image imgToResize, Size size)
        {
            return (Image)(new Bitmap(imgToResize, size));
        }


        [Authorize]
        [HttpGet]
        [Route("api/stocks/deleteImage")]
        public HttpResponseMessage DeleteImage(string Image = null)
        {
            try
            {
                // Ensure Temp folder exists
                string folderPath = HttpContext.Current.Server.MapPath("~/Temp/");
                string path = HttpContext.Current.Server.MapPath("~/Image/");
                string path2 = HttpContext.Current.Server.MapPath("~/Image/Purchase/");
                // All three folders are created, but only Temp is read or changed below.
                Directory.CreateDirectory(folderPath);
                Directory.CreateDirectory(path);
                Directory.CreateDirectory(path2);

                // Only the literal text "null" in the query clears the whole Temp folder; an
                // omitted parameter does not.
                if (Image == "null")
                {
                    // Delete all uploaded images
                    DirectoryInfo dir = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/Temp/"));
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        file.Delete();
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, "ok");
                }

                // Delete specific image
                string filePath = HttpContext.Current.Server.MapPath("~/Temp/" + Path.GetFileName(Image));
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    return Request.CreateResponse(HttpStatusCode.OK, "ok");
                }
                else
                {
                    // A missing file still gets status 200, with "bad" as the body.
                    return Request.CreateResponse(HttpStatusCode.OK, "bad");
                }
            }
            catch (Exception ex)
            {
                var inerr = ex.InnerException?.Message;
                throw;
            }

        }
    }
}
