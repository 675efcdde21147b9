namespace WebAPI.Rpt
{
    public partial class Sample
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;
    }
}
