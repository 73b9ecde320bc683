/*
 * Reads the GROUPID_TEXT app setting on every access; ClientIdUC shows it as the group label.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public static class AdminConfigManager
    {
        public static string GROUPID_TEXT
        {
            get
            {
                return ConfigurationManager.AppSettings["GROUPID_TEXT"];
            }
        }
    }
}
