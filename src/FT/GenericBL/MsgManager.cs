/*
 * Looks up the text of a message code in MFMsgMaster on each call; when no row exists, the code
 * itself is returned unchanged.
 */
using System.Data;
using Npgsql;

namespace FT.GenericBL
{
    public static class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            DataTable dtMsg = DBManager.GetDataSet(GenericConfigManager.MFConString,
                                                   "SELECT sMsgText FROM MFMsgMaster WHERE sMsgCode = @MsgCode",
                                                   new NpgsqlParameter("MsgCode", strMsgCode)).Tables[0];
            if (dtMsg.Rows.Count > 0)
            {
                return dtMsg.Rows[0]["sMsgText"].ToString();
            }
            return strMsgCode;
        }
    }
}
