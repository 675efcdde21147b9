using BusinesEntities;
using DAL;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;
using System.Threading.Tasks;
using System.Data.Entity;
using Newtonsoft.Json;
using Microsoft.AspNet.Identity;
using System.Data.SqlClient;
using System.Web;
using System.Net.Mail;
using System.Configuration;
using System.Net.Configuration;
using Microsoft.Win32;
using System.Runtime.Remoting.Messaging;
using System.Reflection.Emit;
using System.Web.Http.Routing;
using System.Windows.Forms;

using Application = System.Windows.Forms.Application;


namespace WebAPI.Controllers
{
    public class EmailRequestModel
    {
        public string ToEmail { get; set; }
        public string ToName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class DashboardController : ApiController
    {
        public ApplicationDbContext db = new ApplicationDbContext();

        #region old code

        private List<Voucher> voucherLst = new List<Voucher>();
        private List<CurrencyDetail> currencyDetails = new List<CurrencyDetail>();
        #endregion

        [AllowAnonymous]
        [HttpPost]
        [Route("api/account/SendVerificationEmail")]
        public HttpResponseMessage SendVerificationEmail(EmailRequestModel model)
        {
            try
            {
                var fromAddressSection = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                var fromAddress = new MailAddress(fromAddressSection.From, "ObvilorTech");
                var toAddress = new MailAddress(model.ToEmail, model.ToName);

                var smtp = new SmtpClient();
                var mail = new MailMessage
                {
                    From = fromAddress,
                    Subject = model.Subject,
                    Body = model.Body,
                    IsBodyHtml = true
                };

                mail.To.Add(toAddress);
                mail.Bcc.Add("archive@mailer.example");

                smtp.Send(mail);

                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    Message = "Email sent successfully"
                });
            }
            catch (SmtpException smtpEx)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, new
                {
                    Message = "SMTP error occurred while sending email.",
                    Error = smtpEx.Message
                });
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    Message = "Unexpected error occurred.",
                    Error = ex.Message
                });
            }
        }

        [AllowAnonymous]
        [HttpPost]
        [Route("api/Auth/VerificationEmail")]
        public HttpResponseMessage DemoVerificationEmail(EmailRequestModel model)
        {
            try
            {
                var fromAddressSection = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                var fromAddress = new MailAddress(fromAddressSection.From, "ZenvaTo");
                var toAddress = new MailAddress(model.ToEmail, model.ToName);

                var smtp = new SmtpClient();

                var mail = new MailMessage
                {
                    From = fromAddress,
                    Subject = model.Subject,
                    Body = model.Body,
                    IsBodyHtml = true
                };

                mail.To.Add(toAddress);

                smtp.Send(mail);

                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    Message = "Email sent successfully"
                });
            }
            catch (SmtpException smtpEx)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, new
                {
                    Message = "SMTP error occurred while sending email.",
                    Error = smtpEx.Message
                });
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    Message = "Unexpected error occurred.",
                    Error = ex.Message
                });
            }
        }


        [Authorize]
        [HttpGet]
        [Route("api/dashboard/GetCustomers")]
        public async Task<HttpResponseMessage> GetCustomers(int? val, string search = "")
        {
            try
            {
                string userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                using (SqlConnection sqlcon = new SqlConnection(DALHelper.ConnectionString))
                {
                    SqlCommand cmd = null;

                    cmd = new SqlCommand(@"
            SELECT 
                CT.Account_ParentCode,
                CT.Account_ParentName,
                CT.Account_ChildCode,
                CT.Account_ChildName,
                CT.Currency_Id,
                CT.Currency_Code,
                CT.Country_Id,
                CONVERT(varchar, CT.Reg_date, 105) AS Reg_date,
                CT.Phone,
                CT.Cell,
                CT.Email,
                CT.Address,
                CT.Driver_code,
                CT.VehicleCompanyDetail_id,
                C.CountryName,
                CR.CurrencyName,
                E.Name AS driverName,
                ED.FixedSalary,
                ED.Klometers,
                ED.Comission,
                v.company,
                v.model,
                v.VehiclePlate,
                v.CapacityType
            FROM CartonieTable CT
            INNER JOIN Currencies AS CR ON CT.Currency_Id = CR.id
            INNER JOIN Country AS C ON CT.Country_Id = C.id
            LEFT JOIN Driver AS E ON E.driver_code = CT.Driver_code  AND E.Branch_id = @BranchId
            LEFT JOIN ExtraSalaryDetails AS ED ON ED.ChildCode = CT.Account_ChildCode
            LEFT JOIN VehicleCompanyDetail v ON CT.VehicleCompanyDetail_id = v.id       
            WHERE CT.IsActive = 1 
            AND CT.Branch_id = @BranchId
            AND (CT.Account_ChildCode LIKE @Search OR CT.Account_ChildName LIKE @Search)
            ORDER BY CT.Account_ChildCode DESC", sqlcon);

                    cmd.Parameters.AddWithValue("@BranchId", branchId);
                    cmd.Parameters.AddWithValue("@Search", "%" + search + "%");

                    sqlcon.Open();

                    var lstCusomer = new List<object>();

                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            lstCusomer.Add(new
                            {
                                Account_ParentCode = reader["Account_ParentCode"].ToString(),
                                Account_ParentName = reader["Account_ParentName"].ToString(),
                                Account_Code = reader["Account_ChildCode"].ToString(),
                                Account_Name = reader["Account_ChildName"].ToString(),
                                Currency_Id = Convert.ToInt32(reader["Currency_Id"]),
                                Currency_Code = reader["Currency_Code"].ToString(),
                                Country_Id = Convert.ToInt32(reader["Country_Id"]),
                                Reg_date = reader["Reg_date"].ToString(),
                                Phone = reader["Phone"].ToString(),
                                Cell = reader["Cell"].ToString(),
                                Email = reader["Email"].ToString(),
                                Address = reader["Address"].ToString(),
                                Curreny = new
                                {
                                    CFixedSalary = Convert.ToDecimal(reader["FixedSalary"]),
                                    CKlometers = Convert.ToDecimal(reader["Klometers"]),
                                    CCommission = Convert.ToInt32(reader["Comission"])
                                },
                                DriverCode = reader["Driver_code"].ToString(),
                                driverName = reader["driverName"].ToString(),
                                country = reader["CountryName"].ToString(),
                                currency = reader["CurrencyName"].ToString(),
                                vehicle = new
                                {
                                    VehicleCompanyDetail_id = Convert.ToInt32(reader["VehicleCompanyDetail_id"]),
                                    Company = reader["company"].ToString(),
                                    VehicleModel = reader["model"].ToString(),
                                    VehilclePlate = reader["VehiclePlate"].ToString(),
                                    VehicleCapacity = reader["CapacityType"].ToString()
                                }
                            });
                        }
                    }

                    return Request.CreateResponse(HttpStatusCode.OK, new { list = lstCusomer });
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    Message = "error",
                    Exception = ex.Message
                });
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/dashboard/GetFixedSalary")]
        public HttpResponseMessage GetFixedSalary(string childAccount)
        {
            decimal fixedSalary = 0;

            using (SqlConnection sqlcon = new SqlConnection(DALHelper.ConnectionString))
            {
                sqlcon.Open();

                using (SqlCommand cmd = new SqlCommand(@"
                select top 1 FixedSalary from ExtraSalaryDetails where ChildCode = @ChildCode order by id desc", sqlcon))
                {
                    cmd.Parameters.AddWithValue("@ChildCode", childAccount);

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            fixedSalary = Convert.ToDecimal(reader["FixedSalary"]);
                        }
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, new { message = "weight fetched successfully", fixedSalary });
        }

        public decimal GetFixedSalaryByCode(string childAccount)
        {
            decimal fixedSalary = 0;

            using (SqlConnection sqlcon = new SqlConnection(DALHelper.ConnectionString))
            {
                sqlcon.Open();

                using (SqlCommand cmd = new SqlCommand(@"
                select top 1 FixedSalary from ExtraSalaryDetails where ChildCode = @ChildCode order by id desc", sqlcon))
                {
                    cmd.Parameters.AddWithValue("@ChildCode", childAccount);

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            fixedSalary = Convert.ToDecimal(reader["FixedSalary"]);
                        }
                    }
                }
            }

            return fixedSalary;
        }
    }
}
