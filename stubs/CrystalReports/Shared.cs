// Stand-in for CrystalDecisions.Shared (Crystal Reports runtime): the export format and logon types the project uses.
using System.Collections.ObjectModel;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat = 5,
    }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }

    public class TableLogOnInfos : Collection<TableLogOnInfo>
    {
    }
}
