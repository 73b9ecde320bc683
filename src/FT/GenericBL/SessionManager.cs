/*
 * Reads the signed-in user from session and builds URL-encoded query strings.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace FT.GenericBL
{
    public static class SessionManager
    {
        public const string LOGGEDIN_USER = "LoggedinUser";

        public static LoggedinUser GetLoggedinUser
        {
            get
            {
                // The as-cast gives null when nothing, or something other than a LoggedinUser, is
                // stored under this key.
                return HttpContext.Current.Session[LOGGEDIN_USER] as LoggedinUser;
            }
        }

        public static string GetQueryString(NameValueCollection nameValCol)
        {
            List<string> lstPairs = new List<string>();
            foreach (string strKey in nameValCol.AllKeys)
            {
                // E.g. SC=A B and EC=1 give SC=A+B&EC=1; an empty collection gives an empty
                // string.
                lstPairs.Add(HttpUtility.UrlEncode(strKey) + "=" + HttpUtility.UrlEncode(nameValCol[strKey]));
            }
            return string.Join("&", lstPairs.ToArray());
        }
    }
}
