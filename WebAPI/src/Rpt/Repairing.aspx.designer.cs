namespace WebAPI.Rpt
{
    public partial class Repairing
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;
    }
}
