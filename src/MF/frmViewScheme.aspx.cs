/*
 * Shows one scheme's details in a DetailsView; the scheme code comes from query key SC and the
 * exchange from EC, and the query runs on the signed-in user's connection string.
 */
using System;
using System.Web.UI.WebControls;
using FT;
using FT.GenericBL;
using FT.MutualFundBL;

public class MF_frmViewScheme : BasePage
{
    protected DetailsView dvScheme;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            GenericResponse objGenResp = MFManager.GetSchemeDetails(SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                                                    Request.QueryString["SC"], Convert.ToInt32(Request.QueryString["EC"]));
            // On a failed query nothing is bound; any exception, a non-numeric EC included, is
            // logged and the page renders without data.
            if (objGenResp.ResponseStatus)
            {
                dvScheme.DataSource = objGenResp.ResponseDataset.Tables[0];
                dvScheme.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewScheme.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
}
