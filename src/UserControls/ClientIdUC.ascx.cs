/*
 * A user control for entering a client id and choosing its group. It fills the group list from
 * MFClientMaster, checks that a typed client id exists in the chosen group, and clears both
 * inputs. Its queries use the connection string of the user in session.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT.GenericBL;
using Npgsql;

public class UserControls_ClientIdUC : UserControl
{
    protected Label lblGroupId;
    protected DropDownList ddlGroupId;
    protected Label lblClientId;
    protected TextBox txtClientId;

    public string ClientId
    {
        get
        {
            // Returned exactly as typed, with no trimming.
            return txtClientId.Text;
        }
    }

    public string GroupId
    {
        get
        {
            return ddlGroupId.SelectedValue;
        }
    }

    public Control GroupIdControl
    {
        get
        {
            return ddlGroupId;
        }
    }

    public void BindGroupId()
    {
        lblGroupId.Text = AdminConfigManager.GROUPID_TEXT;
        // Each group id appears once, sorted, as both text and value.
        ddlGroupId.DataSource = DBManager.GetDataSet(SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                                     "SELECT DISTINCT sGroupId FROM MFClientMaster ORDER BY sGroupId").Tables[0];
        ddlGroupId.DataTextField = "sGroupId";
        ddlGroupId.DataValueField = "sGroupId";
        ddlGroupId.DataBind();
    }

    public bool ValidateClientId(string strClientId, string strGroupId)
    {
        DataTable dtClient = DBManager.GetDataSet(SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                                  "SELECT sClientId FROM MFClientMaster WHERE sClientId = @ClientId AND sGroupId = @GroupId",
                                                  new NpgsqlParameter("ClientId", strClientId),
                                                  new NpgsqlParameter("GroupId", strGroupId)).Tables[0];
        // True only when that exact id and group pair has a row.
        return dtClient.Rows.Count > 0;
    }

    public void ClearFields()
    {
        txtClientId.Text = string.Empty;
        // With an empty list there is no first item to select.
        if (ddlGroupId.Items.Count > 0)
        {
            ddlGroupId.SelectedIndex = 0;
        }
    }
}
