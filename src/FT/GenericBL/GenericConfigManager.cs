/*
 * Reads site-wide settings and the MF connection string from configuration on every access.
 */
using System;
using System.Configuration;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static bool IsAdminUser
        {
            get
            {
                // Convert.ToBoolean gives false for a missing key and throws FormatException for
                // text other than true or false.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["IsAdminUser"]);
            }
        }

        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get
            {
                return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]);
            }
        }

        public static string MFConString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["MFConString"].ConnectionString;
            }
        }
    }
}
