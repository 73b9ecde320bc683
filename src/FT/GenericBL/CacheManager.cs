/*
 * Loads a master table from the MF database once, then serves it from the application-wide cache
 * to every request, keyed by the name the caller passes.
 */
using System;
using System.Data;
using System.Web;

namespace FT.GenericBL
{
    public static class CacheManager
    {
        public static DataTable GetMFMasterFromCache(int intMasterId, string strMasterName)
        {
            DataTable dtMaster = HttpRuntime.Cache[strMasterName] as DataTable;
            if (dtMaster == null)
            {
                string strQuery;
                // Only ids 1 and 12 have a query; any other id throws ArgumentException before
                // anything is cached.
                switch (intMasterId)
                {
                    case 1:
                        strQuery = "SELECT nExchangeCode, sExchangeName, nStatus FROM MFExchangeMaster ORDER BY nExchangeCode";
                        break;
                    case 12:
                        strQuery = "SELECT nColorCodeId, sColorDisplay, sColorDescription, sColorHexCode FROM MFColorCode ORDER BY nColorCodeId";
                        break;
                    default:
                        throw new ArgumentException("Unknown MF master " + intMasterId, "intMasterId");
                }
                dtMaster = DBManager.GetDataSet(GenericConfigManager.MFConString, strQuery).Tables[0];
                // Stored with no expiry under strMasterName, not under the id, so one name must
                // always go with the same id.
                HttpRuntime.Cache.Insert(strMasterName, dtMaster);
            }
            return dtMaster;
        }
    }
}
