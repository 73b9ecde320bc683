// Stand-in for the larger site's sign-in, which is not part of this screen. It signs in whoever the
// request names: SignIn.axd?UserId=..&GroupId=..&XPlazaGroupId=..&MFExchangeId=1,2,3&Status=1&ACL=29,36
// puts that user into the session (with the MF connection string of web.config) and opens Unit Holdings.
using System;
using System.Web;
using System.Web.SessionState;
using FT.GenericBL;

public class SignInStub : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get
        {
            return true;
        }
    }

    public void ProcessRequest(HttpContext context)
    {
        LoggedinUser objUser = new LoggedinUser();
        objUser.UserId = context.Request.QueryString["UserId"] ?? string.Empty;
        objUser.GroupId = context.Request.QueryString["GroupId"] ?? string.Empty;
        objUser.XPlazaGroupId = context.Request.QueryString["XPlazaGroupId"] ?? "1";
        objUser.UserMFExchangeId = context.Request.QueryString["MFExchangeId"] ?? string.Empty;
        objUser.Status = Convert.ToInt32(context.Request.QueryString["Status"] ?? "1");
        foreach (string strACLId in (context.Request.QueryString["ACL"] ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            objUser.ACLIds.Add(Convert.ToInt32(strACLId));
        }
        objUser.UserInfo.MFConString = GenericConfigManager.MFConString;
        context.Session[SessionManager.LOGGEDIN_USER] = objUser;
        context.Response.Redirect("frmUnitHoldings.aspx");
    }
}
