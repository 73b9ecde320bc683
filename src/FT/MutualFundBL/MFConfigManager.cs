/*
 * Reads the mutual fund screens' settings from configuration on each access, converting the page
 * size to an int and the direct-transfer flag to a bool.
 */
using System;
using System.Configuration;

namespace FT.MutualFundBL
{
    public static class MFConfigManager
    {
        public static string MF_OEPANEL_CHOICE
        {
            get
            {
                return ConfigurationManager.AppSettings["MF_OEPANEL_CHOICE"];
            }
        }

        public static int MF_UNITHOLDINGS_PAGESIZE
        {
            get
            {
                // A missing setting converts to 0; non-numeric text throws FormatException.
                return Convert.ToInt32(ConfigurationManager.AppSettings["MF_UNITHOLDINGS_PAGESIZE"]);
            }
        }

        public static string MF_SEBI_COLOR_CODE
        {
            get
            {
                return ConfigurationManager.AppSettings["MF_SEBI_COLOR_CODE"];
            }
        }

        public static bool IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER
        {
            get
            {
                // A missing setting gives false.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER"]);
            }
        }
    }
}
