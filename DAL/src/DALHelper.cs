using System.Configuration;

namespace DAL
{
    /// <summary>
    /// Settings shared by the DAL, the controllers and the report pages. Each value is read once
    /// from Web.config: the connection string "DefaultConnection" and the appSettings key of the
    /// same name as the member. The flags are kept as the text of the setting; callers convert
    /// them with Convert.ToInt32, so a missing flag counts as 0.
    /// </summary>
    public static class DALHelper
    {
        public static string ConnectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

        /// <summary>
        /// Brand name and address printed on bills; several code paths also switch on them.
        /// </summary>
        public static string BrandName = ConfigurationManager.AppSettings["BrandName"];
        public static string BrandAddress = ConfigurationManager.AppSettings["BrandAddress"];

        /// <summary>
        /// "1" keeps data per branch; "0" pins reports to branch 1.
        /// </summary>
        public static string isBranch = ConfigurationManager.AppSettings["isBranch"];
        public static string isAlmas = ConfigurationManager.AppSettings["isAlmas"];
        public static string IsRDLC = ConfigurationManager.AppSettings["IsRDLC"];
        public static string IsCasting = ConfigurationManager.AppSettings["IsCasting"];
        public static string isFentedor = ConfigurationManager.AppSettings["isFentedor"];
        public static string isDataset = ConfigurationManager.AppSettings["isDataset"];

        /// <summary>
        /// Sender account for the mails the sale pages send, and the owner's contact details.
        /// </summary>
        public static string EmailFrom = ConfigurationManager.AppSettings["EmailFrom"];
        public static string Password = ConfigurationManager.AppSettings["Password"];
        public static string OwnerEmail = ConfigurationManager.AppSettings["OwnerEmail"];
        public static string PhoneNo = ConfigurationManager.AppSettings["PhoneNo"];
    }
}
