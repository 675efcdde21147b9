// Stand-in for CrystalDecisions.Web (Crystal Reports runtime): the viewer control the report pages declare; they export PDF instead of showing it, so it renders nothing.
namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : System.Web.UI.Control
    {
    }
}
