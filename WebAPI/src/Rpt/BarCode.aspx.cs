using System;
using System.Collections.Generic;

namespace WebAPI.Rpt
{
    /// <summary>
    /// Barcode labels when RDLC is switched off (DALHelper.IsRDLC = 0): api/stocks/tagListforBarCode
    /// then queues the manual tags here instead of on the RDLC page. No other barcode report
    /// layout exists, so the queued tags and the request (same query string) are handed on to
    /// the RDLC barcode page, BarcodeGenerator.aspx.
    /// </summary>
    public partial class BarCode : System.Web.UI.Page
    {
        public static List<string> tags;

        protected void Page_PreInit(object sender, EventArgs e)
        {
            if (tags != null)
            {
                ReportViewer.tags = tags;
            }
            Server.Transfer("~/Rpt/BarcodeGenerator.aspx");
        }
    }
}
