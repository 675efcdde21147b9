/*
 * Exports a fixed list of database tables to a dated Excel workbook kept under the site's dbbackup
 * folder, and answers either with a status message or the file itself. The query parameter picks
 * the mode: 0 reports status only, 10 downloads, and other values rebuild and return an empty
 * message. An existing file for today short-circuits modes 0 and 10 before any database work.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Data.SqlClient;
using System.IO;
using Newtonsoft.Json;
using OfficeOpenXml;
using DAL;
using Newtonsoft.Json.Linq;
using System.Web.UI.WebControls;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Mail;
using Microsoft.Reporting.WebForms;
using WebAPI.Models;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports.Engine;
using WebAPI.Helpers;
using BusinesEntities;

namespace WebAPI.Controllers
{
  public class BackUpController : ApiController
  {
    // Creates an Excel backup of the database, stores it on the server and optionally returns it for download
    [HttpGet]
    [Route("api/backup/CreateBackup")]
    [Authorize]
    public async Task<HttpResponseMessage> CreateBackup(int val)
    {
      try
      {
        // Creating dynamic filename
        var builder = new SqlConnectionStringBuilder(DAL.DALHelper.ConnectionString);
        // The workbook is named after the connection string's catalog, so the file is tied to
        // whichever database the data layer points at.
        var databaseName = builder.InitialCatalog;
        // The name uses the server's local date, giving one file per day. For example, catalog
        // Shop gives Shop_yyyy-MM-dd.xlsx, and a second call that day finds it.
        var date = DateTime.Now.ToString("yyyy-MM-dd");
        string FileName = $"{databaseName}_{date}.xlsx";

        // MapPath needs a live request context, so this only works inside an ASP.NET request.
        string folderPath = System.Web.HttpContext.Current.Server.MapPath("~/dbbackup/");
        if (!Directory.Exists(folderPath))
        {
          Directory.CreateDirectory(folderPath);
        }

        string fileLocation = Path.Combine(folderPath, FileName);
        // In mode 0, today's backup is never rebuilt, so the first export of the day stands for
        // the rest of that day.
        if (File.Exists(fileLocation) && val == 0)
        {
          return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("Backup already exists"));
        }

        // In mode 10, the stored file is read whole into memory and sent as a generic binary
        // attachment without querying the database.
        if (File.Exists(fileLocation) && val == 10)
        {
          byte[] fileBytes = File.ReadAllBytes(fileLocation);
          var result = new HttpResponseMessage(HttpStatusCode.OK)
          {
            Content = new ByteArrayContent(fileBytes)
          };
          result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
          result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
          {
            FileName = FileName
          };
          return result;
        }

        // Backup data from the database and save it to an Excel file
        DataSet dataSet = new DataSet();
        // Each name becomes both a SELECT target and a worksheet name, so it must match an
        // existing table or the whole export fails into the catch block.
        string[] backupTables = {
                    "Items",
                    "Stocks",
                    "Sales",
                    "SalesDetails",
                    "Purchases",
                    "PurchaseDetails",
                    "Orders",
                    "OrderDetails",
                    "Vouchers",
                    "StonesDetails",
                    "StockTransfers",
                    "Galais",
                    "Repairing",
                    "RepairingDetails",
                    "ChildAccounts",
                    "HeadAccounts",
                    "ParentAccounts",
                    "AccountTypes",
                    "Designs",
                    "TypeMasters",
                    "AccountMasters",
                    "WorkerDealings",
                    "WorkerDealingDetails",
                    "StonesTypes",
                    "StonesNames",
                    "StoneColors",
                    "StoneCuts",
                    "StoneClearities",
                    "BankAccountHolders",
                    "GoldDetails",
                    "OnlineDetails",
                    "CurrencyDetails",
                    "Banks",
                    "Images",
                    "OrderImages",
                    "branches",
                    "Samples",
                    "SampleDetails"
                };
        using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
        {
          await connection.OpenAsync();

          foreach (string tableName in backupTables)
          {
            // The table names come only from the fixed array above. Every row of every table is
            // buffered in the DataSet before any Excel writing begins.
            using (SqlCommand cmd = new SqlCommand("SELECT * FROM " + tableName, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
              DataTable dataTable = new DataTable(tableName);
              adapter.Fill(dataTable);
              dataSet.Tables.Add(dataTable);
            }
          }
        }

        // Export dynamic filename and save to EXCEL
        using (ExcelPackage package = new ExcelPackage())
        {
          foreach (DataTable dataTable in dataSet.Tables)
          {
            // Each table becomes one sheet, and the true flag writes column names as the header
            // row.
            ExcelWorksheet ws = package.Workbook.Worksheets.Add(dataTable.TableName);
            // load the data starting at cell A1
            ws.Cells["A1"].LoadFromDataTable(dataTable, true);
          }
          FileInfo file = new FileInfo(fileLocation); // the excel file path will be stored on the server
          package.SaveAs(file);
          // The response streams the just-saved file from disk, so the file must be fully written
          // by SaveAs first.
          var result = new HttpResponseMessage(HttpStatusCode.OK)
          {
            Content = new StreamContent(new FileStream(fileLocation, FileMode.Open, FileAccess.Read))
          };
          result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = FileName };
          result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
          // Only mode 10 returns the file response. Other modes still pay for the full export and
          // then discard the response.
          if (val == 0)
          {
            // Disposing the response releases the open FileStream on the backup file before the
            // status reply is sent.
            result.Dispose();
            return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("BackedUP"));
          }
          else if (val == 10)
          {
            return result;
          }
          else
          {
            result.Dispose();
            // Any value other than 0 or 10 rebuilds today's workbook even when it already exists,
            // because the early checks only matched 0 and 10.
            return Request.CreateResponse(HttpStatusCode.OK, new Response<string>(""));
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, such as a missing table, a file access error or a connection error, is
        // reported as a 500 carrying the exception message.
        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>($"Error creating backup: {ex.Message}"));
      }
    }
  }
}
