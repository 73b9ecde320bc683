/*
 * Base for the site's pages: it gives the image folder setting, flags a signed-in user whose
 * Status is anything but 1, and shows messages as browser alerts.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using FT.GenericBL;

namespace FT
{
    public class BasePage : Page
    {
        public string IMAGESFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["IMAGESFolder"];
            }
        }

        public bool IsInactiveUser
        {
            get
            {
                return SessionManager.GetLoggedinUser.Status != 1;
            }
        }

        public void ShowCustomizedErrorMessage(string strMessage, Page objPage, Type objType)
        {
            // JavaScriptStringEncode escapes quotes, so an apostrophe in the message can't end the
            // alert string; the fixed key registers one such alert per type.
            ScriptManager.RegisterStartupScript(objPage, objType, "CustomizedErrorMessage",
                                                "alert('" + HttpUtility.JavaScriptStringEncode(strMessage) + "');", true);
        }
    }
}
