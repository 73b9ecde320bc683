/*
 * Lists fund unit holdings in a paged grid whose columns come from data, with a per-holding
 * transaction view, delete, spreadsheet export and order-entry buttons. LoadUnitHoldings fetches
 * the rows, the column order and the column templates, and the templates fill dcAllowedColumns
 * before CreateGrid and the row handlers read it. Header binding sets each cell's ID to its column
 * id and keeps the row in gvHeaderRow. Data and footer rows use that row to find columns by
 * position, so the header must bind first. bExcelClick, true only during imgExcel_Click, makes
 * those handlers remove hidden cells, and View saves its keys in ViewState for detail paging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FT;
using FT.GenericBL;
using FT.MutualFundBL;
using FTWebControl;

/// <summary>
/// Page code-behind. Each protected control field below is tied to the markup control with the same
/// ID, so renaming either side breaks the link between them.
/// </summary>
public class MF_frmUnitHoldings : BasePage
{
    protected ScriptManager smOrderBook;
    protected UserControls_ClientIdUC ClientIdSearchUC;
    protected HtmlGenericControl divClientId;
    protected FTWebLabel lblAMC;
    protected DropDownList ddlExchange;
    protected FTWebLabel FTWebLabel1;
    protected DropDownList ddlTransMode;
    protected UpdatePanel UpdatePanel1;
    protected HtmlTableRow trMode;
    protected FTWebLabel FTWebLabel2;
    protected DropDownList ddlFolioType;
    protected Label lblFolioNo;
    protected TextBox txtFolioNo;
    protected HtmlTableRow trFolio;
    protected FTWebLabel FTWebLabel3;
    protected DropDownList ddlFundName;
    protected UpdatePanel updateddl;
    protected FTWebLabel FTWebLabel4;
    protected TextBox txtSchemeName;
    protected FTWebLabel FTWebLabel12;
    protected DropDownList ddlView;
    protected FTWebLabel txtColorCode;
    protected HtmlTableCell tdtxtColorCodeAll;
    protected DropDownList ddlColorCodeAll;
    protected HtmlTableCell tdddlColorCodeAll;
    protected FTWebButton btnGo;
    protected FTWebButton btnClear;
    protected HtmlGenericControl divFilter;
    protected FTWebButton btnBack;
    protected ImageButton imgExcel;
    protected ImageButton imgPrint;
    protected Label lblMessage;
    protected HtmlInputHidden hidRowId;
    protected GridView grdUnitHoldings;
    protected Panel pnlUnitHoldings;
    /// <summary>
    /// GetTransferDetails fills these with the scheme, user, group, AMC and folio of the row whose
    /// View or delete link was clicked. As hidden inputs, their values travel to the browser and
    /// back with the form.
    /// </summary>
    protected HtmlInputHidden hidSchemeCode;
    protected HtmlInputHidden hidUserId;
    protected HtmlInputHidden hidGroupId;
    protected HtmlInputHidden hidAMCCode;
    protected HtmlInputHidden hidFolioNo;
    /// <summary>
    /// Holds "1" when a non-admin user has no exchange mode allowed and "0" otherwise, as set by
    /// BindExchangeList. Being a hidden field it keeps its value across postbacks. AddHideColumns
    /// reads it to hide columns 212 and 217, and SetFocus reads it to choose the starting control.
    /// </summary>
    protected HiddenField hdExchangeAllowed;
    protected FTWebLabel FTWebLabel5;
    protected Label lblClientId;
    protected FTWebLabel FTWebLabel6;
    protected HtmlGenericControl divGroupIdText;
    protected Label lblGroupId;
    protected HtmlGenericControl divUserDetails;
    protected FTWebLabel FTWebLabel7;
    protected Label lblSchemeNameVal;
    protected HtmlGenericControl divSchemeName;
    protected FTWebLabel FTWebLabel8;
    protected Label lblTransModeVal;
    protected HtmlGenericControl divTransMode;
    protected FTWebLabel FTWebLabel9;
    protected Label lblStatus;
    protected HtmlGenericControl div2;
    protected FTWebLabel FTWebLabel10;
    protected Label lblNAV;
    protected HtmlGenericControl divNAV;
    protected FTWebLabel FTWebLabel11;
    protected Label lblHoldings;
    protected HtmlGenericControl divHoldings;
    protected GridView grdUnitHoldingDetails;
    protected FTWebButton btnBackUH;
    protected HtmlInputHidden hidBackMenuId;
    protected Panel pnlHoldingDetails;
    protected HtmlForm frmMFUnitHoldings;

    private string strTransaction = string.Empty;
    /// <summary>
    /// Cell index of the column whose header ID is "438", found while the header row binds. Data
    /// rows bound later in the same DataBind use it for colour shading, and -1 means the column is
    /// not in this grid.
    /// </summary>
    private int iColorCodeDescIndex = -1;
    
    /// <summary>
    /// Caption taken from configuration, used for column 211's header and for the group label in
    /// the details panel.
    /// </summary>
    protected string strGroupIdText = AdminConfigManager.GROUPID_TEXT;
    /// <summary>
    /// Column templates keyed by column id string, filled by GetAllowedColumnsDictionary on each
    /// successful load. Any column id missing from this map is hidden in header, data and footer
    /// rows, so the map decides what the user sees; it also supplies header text, CSS classes,
    /// tooltips and widths. The page object lives for one request, so the map starts empty on every
    /// postback. When an id appears twice, the first template is kept.
    /// </summary>
    private Dictionary<string, MFManager.ColumnTemplate> dcAllowedColumns
                                            = new Dictionary<string, MFManager.ColumnTemplate>();

   /// <summary>
   /// These record the cell index of the synthetic columns 100001 and 100002 as data rows are
   /// processed, and stay -1 until such a row is bound.
   /// </summary>
   int VAL_CLIENT_STATUS_INDEX = -1;
   int VAL_TRANSACTION_ALLOWED_INDEX = -1;
   /// <summary>
   /// Colour-code master, read from the cache each time the page object is created. Its
   /// sColorDisplay and nColorCodeId columns fill the colour filter, while sColorDescription and
   /// sColorHexCode drive cell shading in grdUnitHoldings_RowDataBound. Field initializers run
   /// before Page_Load, so every handler can use it.
   /// </summary>
   DataTable dtColorCode = CacheManager.GetMFMasterFromCache(12, "MFCOLORCODE");

    /// <summary>
    /// Runs on every request. The permission flags are set first because row binding later in the
    /// same request reads them, postbacks included. Only the first request binds the filter lists
    /// and calls LoadUnitHoldings with column creation on; later loads pass false and reuse the
    /// columns already on the grid.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            SetACLRestrictions();
            // A non-admin user flagged inactive still sees the grid but loses the purchase
            // buttons, because this overrides the true that SetACLRestrictions set.
            if (!GenericConfigManager.IsAdminUser && IsInactiveUser)
            {
                isPurchaseAllowed = false;
            }
            if (!IsPostBack)
            {
                // Admins get the client search control so they can load another client's holdings.
                if (GenericConfigManager.IsAdminUser)
                {
                    divClientId.Visible = true;
                    ClientIdSearchUC.BindGroupId();
                }
                // The Panel2 configuration choice hides the folio filter row.
                if (MFConfigManager.MF_OEPANEL_CHOICE == "Panel2")
                {
                    trFolio.Visible = false;
                }
                // Order matters here. BindExchangeList fills ddlExchange and sets
                // hdExchangeAllowed, which SetFocus reads next, and EnableDisableTransModeFields
                // builds the mode list from the exchange now selected.
                BindDropDownList();
                BindExchangeList();
                SetFocus();
                EnableDisableTransModeFields();
                // The export and print icons stay hidden until a load returns at least one row.
                imgPrint.ImageUrl = IMAGESFolder + "print.gif";
                imgExcel.ImageUrl = IMAGESFolder + "excel.gif";                
                imgExcel.Visible = false;
                imgPrint.Visible = false;
                // Page size comes from configuration; export turns paging off for its single bind.
                grdUnitHoldings.PageSize = MFConfigManager.MF_UNITHOLDINGS_PAGESIZE;
                // Any value other than "No" turns on both the colour filter here and the cell
                // shading during row binding.
                if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
                {
                    tdtxtColorCodeAll.Visible = true;
                    tdddlColorCodeAll.Visible = true;
                    BindColorCode();
                }
                else
                {
                    tdtxtColorCodeAll.Visible = false;
                    tdddlColorCodeAll.Visible = false;
                }
                // Page index 0 with true, so CreateGrid builds the columns from the column-order
                // table before the first bind.
                LoadUnitHoldings(0, true);
            }
            // The folio box is enabled on every request, both the first load and postbacks.
            txtFolioNo.Enabled = true;
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the page still renders whatever was bound before
            // the failure.
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Rebuilds the colour filter from dtColorCode and puts an All item with value 0 at the top,
    /// even when the table is empty. LoadUnitHoldings sends 0 as the colour id in that case, just
    /// as it does when there is no selection.
    /// </summary>
    private void BindColorCode()
    {
        ddlColorCodeAll.Items.Clear();
        if (dtColorCode.Rows.Count > 0)
        {
            ddlColorCodeAll.DataSource = dtColorCode;
            ddlColorCodeAll.DataTextField = "sColorDisplay";
            ddlColorCodeAll.DataValueField = "nColorCodeId";
            ddlColorCodeAll.DataBind();
        }
        ddlColorCodeAll.Items.Insert(0, new ListItem());
        ddlColorCodeAll.Items[0].Value = "0";
        ddlColorCodeAll.Items[0].Text = "All";
    }

    /// <summary>
    /// Fills the fund list from the active-AMC response and fills the folio-type list. The All item
    /// is inserted even when the response fails or has no rows. Folio type gets All, ONLINE and
    /// OFFLINE. LoadUnitHoldings sends the selected item's text rather than its value, so All
    /// reaches the query as the text "All", not "0".
    /// </summary>
    private void BindDropDownList()
    {
        try
        {
            // Called with the logged-in user's connection string and group property. Only a
            // successful response with rows is bound, so a failure leaves All as the list's only
            // entry.
            GenericResponse objGenResp = MFManager.GetActiveAMCList(SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                                                    SessionManager.GetLoggedinUser.XPlazaGroupId);
            if (objGenResp.ResponseStatus)
            {
                if (objGenResp.ResponseDataset.Tables[0].Rows.Count > 0)
                {
                    ddlFundName.DataSource = objGenResp.ResponseDataset.Tables[0];
                    ddlFundName.DataTextField = "sAMCName";
                    ddlFundName.DataValueField = "sAMCCode";
                    ddlFundName.DataBind();
                }
            }
            ListItem li = new ListItem();
            li.Value = "0";
            li.Text = "All";
            ddlFundName.Items.Insert(0, li);
            ListItem lis = new ListItem();
            lis.Value = "0";
            lis.Text = "All";
            ddlFolioType.Items.Insert(0, lis);
            // The same texts ONLINE and OFFLINE are what the status and delete rules compare with
            // a row's column 220 value.
            ddlFolioType.Items.Insert(1, "ONLINE");
            ddlFolioType.Items.Insert(2, "OFFLINE");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "BindDropDownList", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Loads holdings for the chosen client and filters, then binds grdUnitHoldings at
    /// intpageindex. bGridCreationRequired rebuilds the columns, which only the first page load
    /// asks for. The grid stays hidden until a successful response, so a failed validation or
    /// service call leaves the area empty. Go, paging, export, delete and the details back button
    /// all come through here, so the data is fetched again on each postback rather than kept.
    /// </summary>
    private void LoadUnitHoldings(int intpageindex, bool bGridCreationRequired)
    {
        try
        {
            // Panels are reset first, so every path through here shows the list, even one that
            // returns early after failing validation.
            pnlHoldingDetails.Visible = false;
            pnlUnitHoldings.Visible = true;
            lblMessage.Text = "";
            grdUnitHoldings.Visible = false;
            
            string strWhichUserId = string.Empty;
            string strGroupId = string.Empty;
            string strGrpForClause = string.Empty;
            bool bIsToBringAdminRecords = false;
            int intColorCodeId = 0;

            // Three cases decide whose records load. An admin with an empty client id loads with
            // their own ids and bIsToBringAdminRecords set. An admin with a client id loads that
            // client after validation. Anyone else loads their own records.
            if (GenericConfigManager.IsAdminUser)
            {
                if (ClientIdSearchUC.ClientId.Trim().Length == 0)
                {
                    bIsToBringAdminRecords = true;
                    strWhichUserId = SessionManager.GetLoggedinUser.UserId;
                    strGroupId = SessionManager.GetLoggedinUser.GroupId;
                }
                else
                {
                    strWhichUserId = ClientIdSearchUC.ClientId.Trim();
                    strGroupId = ClientIdSearchUC.GroupId.Trim();
                    // An invalid client id shows message WA287 and returns before the query,
                    // leaving the grid hidden.
                    if (!ClientIdSearchUC.ValidateClientId(strWhichUserId, strGroupId))
                    {
                        SetErrorMessage(MsgManager.GetMsgCodeValue("WA287"), false);
                        return;
                    }
                    strGroupId = ClientIdSearchUC.GroupId.Trim();
                }
                // For admins the group clause always comes from the search control, even when the
                // client id is empty and strGroupId holds the admin's own group.
                strGrpForClause = ClientIdSearchUC.GroupId.Trim();                
            }
            else
            {
                strWhichUserId = SessionManager.GetLoggedinUser.UserId;
                strGroupId = SessionManager.GetLoggedinUser.GroupId;
                strGrpForClause = strGroupId;
            }

            // With colour coding on and a selection made, the selected value is the colour id sent
            // to the query; otherwise 0 is sent.
            if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
            {
                if (!string.IsNullOrEmpty(ddlColorCodeAll.SelectedValue))
                {
                    intColorCodeId = Convert.ToInt32(ddlColorCodeAll.SelectedValue);
                }
            }
            // The folio text has its apostrophes replaced and then goes through
            // DeriveNSDLBeneficiaryId, and the scheme name is trimmed. The exchange value is
            // converted to an int: 0 for All, a single code, or the summed code of the Exchange
            // entry built in BindExchangeList. ddlTransMode sends A, D, P or E.
            GenericResponse objGenResp = MFManager.GetUnitHolding(strWhichUserId, strGroupId,
                                               ddlFundName.SelectedValue, Convert.ToInt32(ddlExchange.SelectedValue),
                                               ddlFolioType.SelectedItem.Text,
                                               MFCommonMethods.DeriveNSDLBeneficiaryId(MFCommonMethods.ReplaceApostrophe(txtFolioNo.Text)),
                                               MFCommonMethods.ReplaceApostrophe(txtSchemeName.Text.Trim()),
                                               strGrpForClause,
                                               SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                               bIsToBringAdminRecords,ddlTransMode.SelectedValue,ddlView.SelectedValue,intColorCodeId);
            // A failed response shows nothing and sets no message; the grid stays hidden from the
            // reset above.
            if (objGenResp.ResponseStatus)
            {
                // Kept in a field because the footer branch of AddHideColumns totals over this
                // table, which covers rows on every page, not just the bound one.
                dtUnitHoldings = objGenResp.ResponseDataset.Tables[0];
                grdUnitHoldings.Visible = true;
                // The dictionary must be filled before CreateGrid reads widths from it and before
                // DataBind, whose row events look up every column in it.
                GetAllowedColumnsDictionary(objGenResp.ResponseDataset.Tables[2]);
                if (bGridCreationRequired)
                {
                    CreateGrid(objGenResp.ResponseDataset.Tables[1]);
                }

                // PageIndex is set before DataBind so the bound page matches the request.
                grdUnitHoldings.PageIndex = intpageindex;
                grdUnitHoldings.DataSource = dtUnitHoldings;
                grdUnitHoldings.DataBind();
                // The icons follow the row count of this load, so an empty result hides them
                // again.
                if(objGenResp.ResponseDataset.Tables[0].Rows.Count > 0)
                {
                    imgExcel.Visible = true;
                    imgPrint.Visible = true;
                }
                else
                {
                    imgExcel.Visible = false;
                    imgPrint.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "LoadUnitHoldings", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Rebuilds the grdUnitHoldings columns from the column-order table, one column per row, in
    /// table order. Each column's HeaderText is its column id; header binding turns that text into
    /// the cell ID and then replaces it with the display name, so every later lookup by id depends
    /// on it. Ids 209 and 208 become View and X link buttons that raise the View and DelHolding
    /// commands. Every other id becomes a bound field on the data column of the same name, so the
    /// rows table needs a column for each such id.
    /// </summary>
    private void CreateGrid(DataTable dtColumnsTable)
    {
        grdUnitHoldings.Columns.Clear();

        // Data keys let RowCommand recover the values GetTransferDetails reads under these ids on
        // postback, without rebinding the grid; seven of the eight are read there by name.
        grdUnitHoldings.DataKeyNames = new string[] {
                                                     "201",
                                                     "202",
                                                     "210",
                                                     "211",
                                                     "204",
                                                     "203",
                                                     "219",
                                                     "220"
                                                    };

        string strColId = string.Empty;
        int iTotalWidth = 0;

        // An empty column-order table leaves the grid with no columns after the clear above.
        if (dtColumnsTable.Rows.Count > 0)
        {
            // Two synthetic ids, 100001 and 100002, are appended to the response's own table, so
            // every non-empty grid gets two extra bound fields. AddHideColumns hides them but
            // reads their values to blank the action column row by row.
            DataRow drClientStatus = dtColumnsTable.NewRow();
            drClientStatus["nColId"] = "100001";
            dtColumnsTable.Rows.Add(drClientStatus);
            DataRow drTransactionAllowed = dtColumnsTable.NewRow();
            drTransactionAllowed["nColId"] = "100002";
            dtColumnsTable.Rows.Add(drTransactionAllowed);
            foreach (DataRow dr in dtColumnsTable.Rows)
            {
                strColId = Convert.ToString(dr["nColId"]);
                if (strColId == "209")
                {
                    ButtonField btnView = new ButtonField();
                    btnView.ButtonType = ButtonType.Link;
                    btnView.Text = "View";
                    btnView.CommandName = "View";
                    btnView.HeaderText = strColId;
                    if (dcAllowedColumns.ContainsKey(strColId))
                    {
                        btnView.HeaderStyle.Width = dcAllowedColumns[strColId].ColumnWidth;
                    }
                    grdUnitHoldings.Columns.Add(btnView);
                }
                else if (strColId == "208")
                {
                    ButtonField btnDelete = new ButtonField();
                    btnDelete.ButtonType = ButtonType.Link;
                    btnDelete.Text = "X";
                    btnDelete.CommandName = "DelHolding";
                    btnDelete.HeaderText = strColId;
                    if (dcAllowedColumns.ContainsKey(strColId))
                    {
                        btnDelete.HeaderStyle.Width = dcAllowedColumns[strColId].ColumnWidth;
                    }
                    grdUnitHoldings.Columns.Add(btnDelete);
                }
                else
                {
                    BoundField boundColumn = new BoundField();
                    boundColumn.DataField = strColId;
                    boundColumn.HeaderText = strColId;
                    if (dcAllowedColumns.ContainsKey(strColId))
                    {
                        boundColumn.HeaderStyle.Width = dcAllowedColumns[strColId].ColumnWidth;
                    }
                    grdUnitHoldings.Columns.Add(boundColumn);
                }
                // Only ids with a template add to the width. For example, templates of 120 and 80
                // plus the two synthetic 20-pixel ones give a 240-pixel grid.
                if (dcAllowedColumns.ContainsKey(strColId))
                {
                    iTotalWidth += dcAllowedColumns[strColId].ColumnWidth;
                }
            }
            grdUnitHoldings.Width = Unit.Pixel(iTotalWidth);
        }
    }
    
    /// <summary>
    /// Converts each template row into a ColumnTemplate keyed by nColId, skipping ids already
    /// present so the first template wins. nWidth must parse as an integer; otherwise the exception
    /// ends the load in LoadUnitHoldings' catch. Two fixed 20-pixel templates for 100001 and 100002
    /// follow, so those synthetic columns count as allowed, get the txtCt class and add to the grid
    /// width.
    /// </summary>
    private void GetAllowedColumnsDictionary(DataTable dtAllowedColumns)
    {
        for (int i = 0; i < dtAllowedColumns.Rows.Count; i++)
        {
            MFManager.ColumnTemplate objColumnTemplate = new MFManager.ColumnTemplate();

            objColumnTemplate.DisplayName = dtAllowedColumns.Rows[i]["sDisplayName"].ToString();
            objColumnTemplate.DataCSSClass = dtAllowedColumns.Rows[i]["sDataCSSClass"].ToString();
            objColumnTemplate.HeaderCSSClass = dtAllowedColumns.Rows[i]["sHeaderCSSClass"].ToString();
            objColumnTemplate.FooterCSSClass = dtAllowedColumns.Rows[i]["sFooterCSSClass"].ToString();
            objColumnTemplate.ColumnWidth = Convert.ToInt32(dtAllowedColumns.Rows[i]["nWidth"].ToString());
            objColumnTemplate.ToolTipText = dtAllowedColumns.Rows[i]["sToolTipText"].ToString();

            if (!dcAllowedColumns.ContainsKey(dtAllowedColumns.Rows[i]["nColId"].ToString()))
            {
                dcAllowedColumns.Add(dtAllowedColumns.Rows[i]["nColId"].ToString(),
                                     objColumnTemplate);
            }
        }
        MFManager.ColumnTemplate objClientStatusTemplate = new MFManager.ColumnTemplate();

        objClientStatusTemplate.DisplayName = "ClientStatus";
        objClientStatusTemplate.DataCSSClass = "txtCt";
        objClientStatusTemplate.HeaderCSSClass = "txtCt";
        objClientStatusTemplate.FooterCSSClass = "txtCt";
        objClientStatusTemplate.ColumnWidth = 20;
        objClientStatusTemplate.ToolTipText = "";

        if (!dcAllowedColumns.ContainsKey("100001"))
        {
            dcAllowedColumns.Add("100001",
                                 objClientStatusTemplate);
        }

        MFManager.ColumnTemplate objTransactionAllowedTemplate = new MFManager.ColumnTemplate();

        // This template also carries the display name ClientStatus; its column is hidden, so the
        // caption never shows.
        objTransactionAllowedTemplate.DisplayName = "ClientStatus";
        objTransactionAllowedTemplate.DataCSSClass = "txtCt";
        objTransactionAllowedTemplate.HeaderCSSClass = "txtCt";
        objTransactionAllowedTemplate.FooterCSSClass = "txtCt";
        objTransactionAllowedTemplate.ColumnWidth = 20;
        objTransactionAllowedTemplate.ToolTipText = "";

        if (!dcAllowedColumns.ContainsKey("100002"))
        {
            dcAllowedColumns.Add("100002",
                                 objTransactionAllowedTemplate);
        }
    }

    /// <summary>
    /// Go reloads from page 0 with the current filters and keeps the existing columns.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            LoadUnitHoldings(0, false);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "btnGo_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Header row from the current bind, kept so data and footer rows can read each cell's column
    /// id from its ID. GridView creates the header before the data and footer rows, and the row
    /// handling depends on that order.
    /// </summary>
    GridViewRow gvHeaderRow;

    /// <summary>
    /// Header rows get their IDs, captions and hiding from AddHideColumns. The colour column is
    /// then located, and each caption goes through the culture lookup after the display names are
    /// set, so the localised display name is shown. Data and footer rows go to AddHideColumns, and
    /// data rows are then shaded by colour description.
    /// </summary>
    protected void grdUnitHoldings_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                gvHeaderRow = e.Row;
                AddHideColumns(e.Row, DataControlRowType.Header);
                for (int iCellNo = 0; iCellNo < e.Row.Cells.Count; iCellNo++)
                {
                    // Compares against the ID that AddHideColumns set from the upper-cased header
                    // text, which is the column id itself.
                    if (e.Row.Cells[iCellNo].ID == "438")
                    {
                        iColorCodeDescIndex = iCellNo;
                        if (MFConfigManager.MF_SEBI_COLOR_CODE == "No")
                        {
                            e.Row.Cells[iCellNo].Visible = false;
                        }
                        else
                        {
                            e.Row.Cells[iCellNo].Visible = true;
                        }
                    }
                    e.Row.Cells[iCellNo].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[iCellNo].Text);
                }
            }
            else
            {
                AddHideColumns(e.Row, e.Row.RowType);
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // With shading off, the colour cell is hidden in each data row as it is in the
                    // header. With shading on, the cell text is compared case-insensitively with
                    // each sColorDescription, and the first match sets the background from
                    // sColorHexCode, read as an HTML colour such as #FFCC00, with black text. A
                    // cell that matches no row keeps its default colours.
                    if (MFConfigManager.MF_SEBI_COLOR_CODE == "No" && iColorCodeDescIndex != -1)
                    {
                        e.Row.Cells[iColorCodeDescIndex].Visible = false;
                    }
                    else if (MFConfigManager.MF_SEBI_COLOR_CODE != "No" && iColorCodeDescIndex != -1 && 
                        dtColorCode.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtColorCode.Rows)
                        {
                            if (e.Row.Cells[iColorCodeDescIndex].Text.ToUpper() == dr["sColorDescription"].ToString().ToUpper())
                            {
                                e.Row.Cells[iColorCodeDescIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(dr["sColorHexCode"].ToString());
                                e.Row.Cells[iColorCodeDescIndex].ForeColor = System.Drawing.Color.Black;
                                break;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "grdUnitHoldings_gvRowEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Only the exact text "1" counts as enabled. An empty bound value, which GridView renders as
    /// &amp;nbsp;, or any other text gives false.
    /// </summary>
    private bool IsTransactionEnabled(string strValue)
    {
        if (strValue == "1")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shapes one grid row by column id. Header rows get IDs and captions, data rows get formatting
    /// and action controls from their own values, and footer rows get totals. Hidden columns
    /// normally get display:none, so the cell stays in the markup. When bExcelClick is set, the
    /// same columns are also made invisible, which removes them from the rendered output used for
    /// the export. Any exception is wrapped with the method name and rethrown to the row handler,
    /// which logs it.
    /// </summary>
    private void AddHideColumns(GridViewRow grRow, DataControlRowType RowType)
    {
        try
        {
            string strHeaderText = "";

            int iColHeadIndex1;

            if (RowType == DataControlRowType.Header)
            {
                for (iColHeadIndex1 = 0; iColHeadIndex1 < grRow.Cells.Count; iColHeadIndex1++)
                {
                    // The ID must be taken from the text before the caption is replaced below,
                    // because data and footer rows find columns only through this ID.
                    grRow.Cells[iColHeadIndex1].ID = grRow.Cells[iColHeadIndex1].Text.ToUpper().Trim();
                    strHeaderText = grRow.Cells[iColHeadIndex1].ID;
                    // Non-admins never see columns 210 and 211 in the header. They also lose 212
                    // and 217 when no exchange mode is allowed.
                    if (!GenericConfigManager.IsAdminUser)
                    {
                        if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                        {
                            if (strHeaderText == "212")
                            {
                                grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                            }
                            if (strHeaderText == "217")
                            {
                                grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                            }
                        }

                        if (strHeaderText == "210")
                        {
                            grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                        }
                        if (strHeaderText == "211")
                        {
                            grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                        }
                    }
                    // Ids without a template are hidden. Ids with one take the template's display
                    // name, header class and tooltip, except that 211 uses the configured group
                    // caption.
                    if (!dcAllowedColumns.ContainsKey(strHeaderText))
                    {
                        grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                    }
                    else
                    {
                        grRow.Cells[iColHeadIndex1].Text = dcAllowedColumns[strHeaderText].DisplayName;
                        if (strHeaderText == "211")
                        {
                            grRow.Cells[iColHeadIndex1].Text = strGroupIdText;
                        }
                        grRow.Cells[iColHeadIndex1].CssClass = dcAllowedColumns[strHeaderText].HeaderCSSClass;
                        grRow.Cells[iColHeadIndex1].ToolTip = dcAllowedColumns[strHeaderText].ToolTipText;
                    }
                    
                    // The synthetic status columns stay hidden even though they have templates;
                    // data rows still read their values server-side.
                    if (strHeaderText == "100001")
                    {
                        grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                    }

                    if (strHeaderText == "100002")
                    {
                        grRow.Cells[iColHeadIndex1].Style.Add("display", "none");
                    }

                    // During export the action columns 207 to 209 are removed outright, along with
                    // the columns hidden by the rules above.
                    if (bExcelClick)
                    {
                        if (strHeaderText == "207" || strHeaderText == "208" ||
                            strHeaderText == "209")
                        {
                            grRow.Cells[iColHeadIndex1].Visible = false;
                        }
                        if (!GenericConfigManager.IsAdminUser)
                        {
                            if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                            {
                                if (strHeaderText == "212" ||
                                    strHeaderText == "217")
                                {
                                    grRow.Cells[iColHeadIndex1].Visible = false;
                                }
                            }

                            if (strHeaderText == "210" ||
                                strHeaderText == "211")
                            {
                                grRow.Cells[iColHeadIndex1].Visible = false;
                            }
                        }
                        if (!dcAllowedColumns.ContainsKey(strHeaderText))
                        {
                            grRow.Cells[iColHeadIndex1].Visible = false;
                        }
                    }
                }
            }
            else if (RowType == DataControlRowType.DataRow)
            {
                // Data rows take two passes over the header IDs. The first pass gathers values and
                // the positions of the action columns. The second pass formats cells and builds
                // the action buttons, which need values such as the scheme name and the
                // transaction flags that may sit in columns further right.
                string strFundDesc = string.Empty,
                       strAMCCode = string.Empty,
                       strClientId = string.Empty,
                       strGroupId = string.Empty,
                       strSchemeCode = string.Empty,
                       strExchangeCode = string.Empty,
                       strTransact = string.Empty,
                       strRTAHolderCode = string.Empty,
                       strAllocationMode = string.Empty,
                       strFolioNo = string.Empty,
                       strNSDLBeneficiaryId = string.Empty;

                // Each index stays -1 if its column is not in this grid.
                int intGoColIndex = -1,
                       intViewColIndex = -1,
                       intDelColIndex = -1;

                bool isSendOrderAllowed = false,
                     isDRSendRedeemAllowed = false,
                     isRedeemAllowed = false,
                     isSIPAllowed = false,
                     isSTPAllowed = false,
                     isSWPAllowed = false;

                // Cell positions match between header and data rows, so the header ID at an index
                // names the data cell at the same index.
                for (iColHeadIndex1 = 0; iColHeadIndex1 < gvHeaderRow.Cells.Count; iColHeadIndex1++)
                {
                    strHeaderText = gvHeaderRow.Cells[iColHeadIndex1].ID.ToUpper().Trim();

                    switch (strHeaderText)
                    {
                        case "204":
                            strAMCCode = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "202":
                            strExchangeCode = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "203":
                            strSchemeCode = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "210":
                            strClientId = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "211":
                            strGroupId = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "219":
                            strFolioNo = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "220":
                            strTransact = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "213":
                            strFundDesc = grRow.Cells[iColHeadIndex1].Text;
                            // This step is to handle the scheme names with apostrophe in the java popup.
                            strFundDesc = strFundDesc.Replace('\'', '`');
                            break;
                        case "217":
                            strAllocationMode = grRow.Cells[iColHeadIndex1].Text;
                            break;
                        case "207":
                            intGoColIndex = iColHeadIndex1;
                            break;
                        case "208":
                            intDelColIndex = iColHeadIndex1;
                            break;
                        case "209":
                            intViewColIndex = iColHeadIndex1;
                            break;
                        case "232":
                            // Columns 232 to 237 hold per-row flags for the six order actions,
                            // read through IsTransactionEnabled.
                            isSendOrderAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "233":
                            isRedeemAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "234":
                            isSIPAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "235":
                            isSWPAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "236":
                            isSTPAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "237":
                            isDRSendRedeemAllowed = IsTransactionEnabled(grRow.Cells[iColHeadIndex1].Text); break;
                        case "218":
                            strRTAHolderCode = grRow.Cells[iColHeadIndex1].Text; break;
                        case "432":
                            strNSDLBeneficiaryId = grRow.Cells[iColHeadIndex1].Text; break;
                    }
                }
                // Exchange code 1 with IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER set turns off SIP for
                // everyone, and purchase as well for admins.
                if (strExchangeCode == "1" && MFConfigManager.IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER)
                {
                    isSIPAllowed = false;
                    if (GenericConfigManager.IsAdminUser)
                    {
                        isSendOrderAllowed = false;
                    }
                }
                // Exchange code 3 disables all six order actions, so their buttons render with the
                // disabled images.
                if (strExchangeCode == "3")
                {
                    isDRSendRedeemAllowed = false;
                    isSendOrderAllowed = false;
                    isRedeemAllowed = false;
                    isSIPAllowed = false;
                    isSWPAllowed = false;
                    isSTPAllowed = false;
                }
                // Second pass. The hiding rules mirror the header branch so header and data cells
                // hide together. Columns with a template take its data CSS class, which some
                // branches below then override.
                for (int iColHeadIndex = 0; iColHeadIndex < gvHeaderRow.Cells.Count; iColHeadIndex++)
                {
                    strHeaderText = gvHeaderRow.Cells[iColHeadIndex].ID.ToUpper().Trim();
                    if (!GenericConfigManager.IsAdminUser)
                    {
                        if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                        {
                            if (strHeaderText == "212")
                            {
                                grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                            }
                            if (strHeaderText == "217")
                            {
                                grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                            }
                        }

                        if (strHeaderText == "210")
                        {
                            grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                        }
                        if (strHeaderText == "211")
                        {
                            grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                        }
                    }
                    if (!dcAllowedColumns.ContainsKey(strHeaderText))
                    {
                        grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                    }
                    else
                    {
                        grRow.Cells[iColHeadIndex].CssClass = dcAllowedColumns[strHeaderText].DataCSSClass;
                    }

                    if (bExcelClick)
                    {
                        if (strHeaderText == "207" || strHeaderText == "208" ||
                            strHeaderText == "209")
                        {
                            grRow.Cells[iColHeadIndex].Visible = false;
                        }
                        if (!GenericConfigManager.IsAdminUser)
                        {
                            if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                            {
                                if (strHeaderText == "212" ||
                                    strHeaderText == "217")
                                {
                                    grRow.Cells[iColHeadIndex].Visible = false;
                                }
                            }

                            if (strHeaderText == "210" ||
                                strHeaderText == "211")
                            {
                                grRow.Cells[iColHeadIndex].Visible = false;
                            }
                        }
                        if (!dcAllowedColumns.ContainsKey(strHeaderText))
                        {
                            grRow.Cells[iColHeadIndex].Visible = false;
                        }
                    }
                    // The ButtonField link is the cell's first control, and declining the MF135
                    // confirmation cancels the postback. Without delete permission the cell text
                    // is set to empty, which replaces the cell's child controls, so the link
                    // disappears.
                    if (strHeaderText == "208")
                    {
                        LinkButton lnkBtn = (LinkButton)grRow.Cells[iColHeadIndex].Controls[0];
                        lnkBtn.Attributes.Add("onclick", "javascript:return confirm('" + MsgManager.GetMsgCodeValue("MF135") + "')");
                        if (!isDelAllowed)
                        {
                            grRow.Cells[intDelColIndex].Text = "";
                        }
                    }
                    else if (strHeaderText == "209")
                    {
                    }
                    else if (strHeaderText == "210")
                    {
                        // Shows the combined client and group id; the action scripts below still
                        // use the raw values collected in the first pass.
                        grRow.Cells[iColHeadIndex].Text =
                            GenericMethods.GetCombinedClientIdGroupId(strClientId, strGroupId);
                    }
                    else if (strHeaderText == "214")
                    {
                        // The short AMC name is shown, and the full name is kept as the tooltip.
                        string strName = grRow.Cells[iColHeadIndex].Text;
                        grRow.Cells[iColHeadIndex].Text = MFCommonMethods.ConvertToShortAMCName(strName);
                        grRow.Cells[iColHeadIndex].ToolTip = strName;
                    }
                    else if (strHeaderText == "213")
                    {
                        // Outside export, the scheme name becomes a link. A cell with child
                        // controls renders them instead of its text, so the link replaces the
                        // plain name. Clicking it calls PopUpVS with the session id and the
                        // frmViewScheme address, whose query string SessionManager.GetQueryString
                        // builds from scheme code SC and exchange code EC.
                        if (!bExcelClick)
                        {
                            HyperLink hyp_schemename = new HyperLink();
                            hyp_schemename.Text = grRow.Cells[iColHeadIndex].Text;
                            System.Collections.Specialized.NameValueCollection nameValCol = new System.Collections.Specialized.NameValueCollection();
                            nameValCol.Add("SC", strSchemeCode);
                            nameValCol.Add("EC", strExchangeCode);
                            string qryString = "../MF/frmViewScheme.aspx?" +
                                               SessionManager.GetQueryString(nameValCol);
                            hyp_schemename.Attributes.Add("onclick", "javascript:return PopUpVS('" + qryString + "','" + Session.SessionID + "')");
                            hyp_schemename.NavigateUrl = "#";
                            hyp_schemename.Target = "_blank";
                            grRow.Cells[iColHeadIndex].Controls.Add(hyp_schemename);
                            grRow.Cells[iColHeadIndex].Wrap = true;
                        }
                    }
                    else if (strHeaderText == "207")
                    {
                        // The action column. Without purchase permission it is blanked; otherwise
                        // it gets six image buttons: buy, sell, SIP, SWP, switch and STP. An
                        // enabled button calls PopulateScripInOE with source UH, the row's client,
                        // group, scheme, name, AMC, exchange, allocation mode and folio, and an
                        // action code of P, R, SIP, SWP, Switch or STP. A disabled button returns
                        // false, so no postback happens, and shows its plain image.
                        if (!isPurchaseAllowed)
                        {
                            if (intGoColIndex != -1)
                            {
                                grRow.Cells[intGoColIndex].Text = "";
                            }
                        }
                        else
                        {
                            ImageButton imgBuy = new ImageButton();
                            if (isSendOrderAllowed)
                            {
                                imgBuy.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" +
                                                         strGroupId + "','" + strSchemeCode + "','" + strFundDesc + "','" + strAMCCode + "','" +
                                                         "P" + "','" + strExchangeCode + "','" +
                                                         "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                         string.Empty + "','" + string.Empty + "','" + string.Empty + "');";
                                imgBuy.ImageUrl = IMAGESFolder + "btn_buy_enabled.jpg";
                                imgBuy.CssClass = "mL2";
                            }
                            else
                            {
                                imgBuy.OnClientClick = "javascript:return false;";
                                imgBuy.ImageUrl = IMAGESFolder + "btn_buy.jpg";
                                imgBuy.CssClass = "mL2 mwRwCsr";
                            }

                            grRow.Cells[iColHeadIndex].Controls.Add(imgBuy);

                            ImageButton imgSell = new ImageButton();
                            if (isRedeemAllowed)
                            {
                                imgSell.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" +
                                                          strGroupId + "','" + strSchemeCode + "','" + strFundDesc + "','" + strAMCCode + "','" +
                                                          "R" + "','" + strExchangeCode + "','" +
                                                          "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                          string.Empty + "','" + string.Empty + "','" + string.Empty + "');";
                                imgSell.ImageUrl = IMAGESFolder + "btn_sell_enabled.jpg";
                                imgSell.CssClass = "mL2";
                            }
                            else
                            {
                                imgSell.OnClientClick = "javascript:return false;";
                                imgSell.ImageUrl = IMAGESFolder + "btn_sell.jpg";
                                imgSell.CssClass = "mL2 mwRwCsr";
                            }
                            grRow.Cells[iColHeadIndex].Controls.Add(imgSell);

                            ImageButton imgSIP = new ImageButton();
                            if (isSIPAllowed)
                            {
                                imgSIP.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" + strGroupId + "','" +
                                                       strSchemeCode + "','" +
                                                       strFundDesc + "','" + strAMCCode + "','" +
                                                       "SIP" + "','" + strExchangeCode + "','" +
                                                       "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                       string.Empty + "','" + string.Empty + "','" + string.Empty + "');";
                                imgSIP.ImageUrl = IMAGESFolder + "btn_SIP_enabled.gif";
                            }
                            else
                            {
                                imgSIP.OnClientClick = "javascript:return false;";
                                imgSIP.ImageUrl = IMAGESFolder + "btn_SIP.gif";
                                imgSIP.CssClass = "mL2 mwRwCsr";
                            }
                            grRow.Cells[iColHeadIndex].Controls.Add(imgSIP);
                            // A line break splits the six buttons into two rows of three.
                            Literal ltrBr = new Literal();
                            ltrBr.Text = "<br />";
                            grRow.Cells[iColHeadIndex].Controls.Add(ltrBr);

                            ImageButton imgSWP = new ImageButton();
                            if (isSWPAllowed)
                            {
                                imgSWP.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" + strGroupId + "','" +
                                                       strSchemeCode + "','" +
                                                       strFundDesc + "','" + strAMCCode + "','" +
                                                       "SWP" + "','" + strExchangeCode + "','" +
                                                       "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                       string.Empty + "','" + string.Empty + "','" + string.Empty + "');";
                                imgSWP.ImageUrl = IMAGESFolder + "btn_SWP_enabled.gif";
                            }
                            else
                            {
                                imgSWP.OnClientClick = "javascript:return false;";
                                imgSWP.ImageUrl = IMAGESFolder + "btn_SWP.gif";
                                imgSWP.CssClass = "mL2 mwRwCsr";
                            }
                            grRow.Cells[iColHeadIndex].Controls.Add(imgSWP);

                            ImageButton imgSwitch = new ImageButton();
                            // The switch button follows the flag read from column 237.
                            if (isDRSendRedeemAllowed)
                            {
                                imgSwitch.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" + strGroupId + "','" +
                                                          strSchemeCode + "','" +
                                                          strFundDesc + "','" + strAMCCode + "','" +
                                                          "Switch" + "','" + strExchangeCode + "','" +
                                                          "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                          string.Empty + "','" + string.Empty + "','" + string.Empty + "');";
                                imgSwitch.ImageUrl = IMAGESFolder + "btn_Switch_enabled.gif";

                            }
                            else
                            {
                                imgSwitch.OnClientClick = "javascript:return false;";
                                imgSwitch.ImageUrl = IMAGESFolder + "btn_Switch.gif";
                                imgSwitch.CssClass = "mL2 mwRwCsr";
                            }
                            grRow.Cells[iColHeadIndex].Controls.Add(imgSwitch);

                            ImageButton imgSTP = new ImageButton();
                            if (isSTPAllowed)
                            {
                                imgSTP.OnClientClick = "javascript:return PopulateScripInOE('UH','" + strClientId + "','" + strGroupId + "','" +
                                                       strSchemeCode + "','" +
                                                       strFundDesc + "','" + strAMCCode + "','" +
                                                       "STP" + "','" + strExchangeCode + "','" +
                                                       "1" + "','" + strAllocationMode + "','" + strFolioNo + "','" +
                                                       string.Empty + "','" + string.Empty + "','" +
                                                       string.Empty + "');";
                                imgSTP.ImageUrl = IMAGESFolder + "btn_STP_enabled.gif";

                            }
                            else
                            {
                                imgSTP.OnClientClick = "javascript:return false;";
                                imgSTP.ImageUrl = IMAGESFolder + "btn_STP.gif";
                                imgSTP.CssClass = "mL2 mwRwCsr";
                            }
                            grRow.Cells[iColHeadIndex].Controls.Add(imgSTP);
                        }
                    }
                    else if (strHeaderText == "225")
                    {
                    }
                    else if (strHeaderText == "224")
                    {
                        // Amount columns are re-rendered in the N format, with two decimals and
                        // group separators in the current culture, so 1234.5 becomes 1,234.50
                        // under an English culture. The text must parse as a number. An &nbsp;
                        // cell throws, and the rest of that row is skipped once the exception is
                        // logged.
                        grRow.Cells[iColHeadIndex].Text = Convert.ToDouble(grRow.Cells[iColHeadIndex].Text).ToString("N");
                    }
                    else if (strHeaderText == "227")
                    {
                        grRow.Cells[iColHeadIndex].Text = Convert.ToDouble(grRow.Cells[iColHeadIndex].Text).ToString("N");
                    }
                    else if (strHeaderText == "228")
                    {
                        grRow.Cells[iColHeadIndex].Text = Convert.ToDouble(grRow.Cells[iColHeadIndex].Text).ToString("N");                        
                        // The sign class is chosen by parsing the formatted text back, which works
                        // because the same culture formats and parses it: -1,234.50 gives tcR.
                        grRow.Cells[iColHeadIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColHeadIndex].Text);
                    }
                    else if (strHeaderText == "229")
                    {
                        grRow.Cells[iColHeadIndex].Text = Convert.ToDouble(grRow.Cells[iColHeadIndex].Text).ToString("N");
                        grRow.Cells[iColHeadIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColHeadIndex].Text);
                    }
                    else if (strHeaderText == "230")
                    {
                        grRow.Cells[iColHeadIndex].Text = Convert.ToDouble(grRow.Cells[iColHeadIndex].Text).ToString("N");
                        grRow.Cells[iColHeadIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColHeadIndex].Text);
                    }
                    else if (strHeaderText == "217")
                    {
                        // The stored allocation mode is replaced by the display text from
                        // GetAllocationModeText.
                        grRow.Cells[iColHeadIndex].Text = MFCommonMethods.GetAllocationModeText(grRow.Cells[iColHeadIndex].Text);
                    }
                    else if (strHeaderText == "231")
                    {
                        // Row status. For "1", an ONLINE row blanks the delete link and any other
                        // row blanks the action buttons. For any other status, the action, delete
                        // and View cells are all blanked. The cell then reads Active for 1 and
                        // InActive for 0, and other values stay as they are. Blanking sticks only
                        // for those cells that sit to the left of this column, since a cell to the
                        // right is filled by its own branch afterwards.
                        string strStatus = grRow.Cells[iColHeadIndex].Text;
                        if (strStatus == "1")
                        {
                            if (strTransact == "ONLINE")
                            {
                                if (intDelColIndex != -1)
                                {
                                    grRow.Cells[intDelColIndex].Text = "";
                                }
                            }
                            else if (intGoColIndex != -1)
                            {
                                grRow.Cells[intGoColIndex].Text = "";
                            }
                        }
                        else
                        {
                            if (intGoColIndex != -1)
                            {
                                grRow.Cells[intGoColIndex].Text = "";
                            }
                            if (intDelColIndex != -1)
                            {
                                grRow.Cells[intDelColIndex].Text = "";
                            }
                            if (intViewColIndex != -1)
                            {
                                grRow.Cells[intViewColIndex].Text = "";
                            }

                        }
                        if (strStatus == "1")
                        {
                            grRow.Cells[iColHeadIndex].Text = "Active";
                        }
                        else if (strStatus == "0")
                        {
                            grRow.Cells[iColHeadIndex].Text = "InActive";
                        }
                    }
                    else if (strHeaderText == "100001")
                    {
                        // Synthetic column 100001: status 9 blanks the action column, the cell is
                        // hidden and its index is recorded. intGoColIndex is used without a -1
                        // check, so a grid with this column needs column 207.
                        string strStatus = grRow.Cells[iColHeadIndex].Text;
                        // For Client Id Status
                        if (strStatus == "9")
                        {
                            grRow.Cells[intGoColIndex].Text = "";
                        }
                        grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                        VAL_CLIENT_STATUS_INDEX = iColHeadIndex;
                    }
                    else if (strHeaderText == "100002")
                    {
                        // Synthetic column 100002: a value of 0 blanks the action column in the
                        // same way.
                        string strStatus = grRow.Cells[iColHeadIndex].Text;
                        if (strStatus == "0")
                        {
                            grRow.Cells[intGoColIndex].Text = "";
                        }
                        grRow.Cells[iColHeadIndex].Style.Add("display", "none");
                        VAL_TRANSACTION_ALLOWED_INDEX = iColHeadIndex;
                    }
                    else if (strHeaderText == "431")
                    {
                        // The value -1.0000 is shown as a blank cell.
                        if (grRow.Cells[iColHeadIndex].Text == "-1.0000")
                        {
                            grRow.Cells[iColHeadIndex].Text = string.Empty;
                        }
                    }
                    else if (strHeaderText == "219")
                    {
                        // The folio cell shows what CombineNSDLBeneficiaryId builds from the
                        // values read in the first pass, which captured the cells before this
                        // change.
                        grRow.Cells[iColHeadIndex].Text = MFCommonMethods.CombineNSDLBeneficiaryId(strNSDLBeneficiaryId, strRTAHolderCode,strFolioNo);
                    }
                    else if (strHeaderText == "434")
                    {
                        // Blank and &nbsp; cells are left alone. Other values are parsed as dates
                        // with the current culture and shown as day-month-year, then three spaces,
                        // then the time.
                        if (!string.IsNullOrEmpty(grRow.Cells[iColHeadIndex].Text) && grRow.Cells[iColHeadIndex].Text != "&nbsp;")
                        {
                            DateTime dtDate = DateTime.Parse(grRow.Cells[iColHeadIndex].Text);
                            grRow.Cells[iColHeadIndex].Text = dtDate.ToString("dd-MMM-yyyy   HH:mm:ss");
                        }
                    }
                }
            }
            else if (RowType == DataControlRowType.Footer)
            {
                // Footer totals cover only rows whose [231] value is 1, taken from the whole
                // dtUnitHoldings table rather than the current page. For example, active rows of
                // 10.5 and 4.5 in column 224 give 15.00, and an inactive row adds nothing.
                DataView dvMainRecords = new DataView(dtUnitHoldings);
                dvMainRecords.RowFilter = "[231] = 1";
                // ToTable copies the filtered rows so each Compute below sees active rows only;
                // the filter needs a column named 231 in dtUnitHoldings.
                DataTable dtMainRecords = dvMainRecords.ToTable();
                object objSum = null;
                for (int iColFootIndex = 0; iColFootIndex < gvHeaderRow.Cells.Count; iColFootIndex++)
                {
                    strHeaderText = gvHeaderRow.Cells[iColFootIndex].ID.ToUpper().Trim();
                    // For non-admins, the footer cells for 210 and 211 are removed even outside
                    // export, while the header and data cells are only styled hidden.
                    if (!GenericConfigManager.IsAdminUser)
                    {
                        if (strHeaderText == "210")
                        {
                            grRow.Cells[iColFootIndex].Visible = false;
                        }
                        if (strHeaderText == "211")
                        {
                            grRow.Cells[iColFootIndex].Visible = false;
                        }
                    }

                    if (bExcelClick)
                    {
                        if (strHeaderText == "207" || strHeaderText == "208" ||
                           strHeaderText == "209")
                        {
                            grRow.Cells[iColFootIndex].Visible = false;
                        }
                        if (!GenericConfigManager.IsAdminUser)
                        {
                            if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                            {
                                if (strHeaderText == "212" ||
                                    strHeaderText == "217")
                                {
                                    grRow.Cells[iColFootIndex].Visible = false;
                                }
                            }

                            if (strHeaderText == "210" ||
                                strHeaderText == "211")
                            {
                                grRow.Cells[iColFootIndex].Visible = false;
                            }
                        }
                        if (!dcAllowedColumns.ContainsKey(strHeaderText))
                        {
                            grRow.Cells[iColFootIndex].Visible = false;
                        }
                    }
                    if (!dcAllowedColumns.ContainsKey(strHeaderText))
                    {
                        grRow.Cells[iColFootIndex].Style.Add("display", "none");
                    }

                    // When no exchange mode is allowed, the footer cells for 212 and 217 are
                    // removed for non-admins and kept visible for admins.
                    if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
                    {
                        if (strHeaderText == "212" ||
                            strHeaderText == "217")
                        {
                            if (!GenericConfigManager.IsAdminUser)
                            {
                                grRow.Cells[iColFootIndex].Visible = false;
                            }
                            else
                            {
                                grRow.Cells[iColFootIndex].Visible = true;
                            }
                        }
                    }

                    // An admin viewing their own records, with the client id empty, gets no
                    // footer; once a client id is entered, the footer shows.
                    if (GenericConfigManager.IsAdminUser)
                    {
                        if (ClientIdSearchUC.ClientId.Trim().Length == 0)
                        {
                            grdUnitHoldings.ShowFooter = false;
                        }
                        else
                        {
                            grdUnitHoldings.ShowFooter = true;
                        }
                    }

                    if (strHeaderText == "224")
                    {
                        // Sum over no matching rows returns DBNull, which becomes 0; the 1=1
                        // filter keeps every already-filtered row.
                        objSum = dtMainRecords.Compute("Sum([224])", "1=1");
                        grRow.Cells[iColFootIndex].Text = Convert.ToDouble(objSum == DBNull.Value ? 0 : objSum).ToString("N");
                    }
                    else if (strHeaderText == "227")
                    {
                        objSum = dtMainRecords.Compute("Sum([227])", "1=1");
                        grRow.Cells[iColFootIndex].Text = Convert.ToDouble(objSum == DBNull.Value ? 0 : objSum).ToString("N");
                    }
                    else if (strHeaderText == "228")
                    {
                        objSum = dtMainRecords.Compute("Sum([228])", "1=1");
                        grRow.Cells[iColFootIndex].Text = Convert.ToDouble(objSum == DBNull.Value ? 0 : objSum).ToString("N");
                        grRow.Cells[iColFootIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColFootIndex].Text);
                    }
                    else if (strHeaderText == "229")
                    {
                        objSum = dtMainRecords.Compute("Sum([229])", "1=1");
                        grRow.Cells[iColFootIndex].Text = Convert.ToDouble(objSum == DBNull.Value ? 0 : objSum).ToString("N");
                        grRow.Cells[iColFootIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColFootIndex].Text);
                    }
                    if (strHeaderText == "230")
                    {
                        objSum = dtMainRecords.Compute("Sum([230])", "1=1");
                        grRow.Cells[iColFootIndex].Text = Convert.ToDouble(objSum == DBNull.Value ? 0 : objSum).ToString("N");
                        grRow.Cells[iColFootIndex].CssClass = GetAmountColumnIndicatorCSS(grRow.Cells[iColFootIndex].Text);
                    }

                    if (strHeaderText == "100001")
                    {
                        grRow.Cells[iColFootIndex].Style.Add("display", "none");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Rethrows with the method name so the row handler's log shows where the failure
            // happened.
            throw new Exception("AddHideColumns", ex);
        }
    }

    /// <summary>
    /// Returns tcR for negative values and tcB for zero and above. The input must parse as a double
    /// in the current culture, so formatted text such as 1,234.50 is accepted.
    /// </summary>
    private string GetAmountColumnIndicatorCSS(string strValue)
    {
        string strReturn = string.Empty;
        if (Convert.ToDouble(strValue) < 0)
        {
            strReturn = "tcR";
        }
        else
        {
            strReturn = "tcB";
        }
        return strReturn;
    }

    /// <summary>
    /// Paging fetches the data again and rebinds at the new index, because the rows are not kept
    /// between requests.
    /// </summary>
    protected void grdUnitHoldings_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            LoadUnitHoldings(e.NewPageIndex, false);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "grdUnitHoldings_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Exports all rows as an HTML table under an xls name. bExcelClick is true only while
    /// LoadUnitHoldings binds, because the row handlers apply the export hiding during that bind.
    /// Paging is turned off first so every row is bound and rendered. The rendered grid follows a
    /// style block that marks the txtLf, txtRt and txtCt classes as text for the spreadsheet, and
    /// Response.End stops the page so nothing else is appended to the file.
    /// </summary>
    protected void imgExcel_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            bExcelClick = true;
            grdUnitHoldings.AllowPaging = false;
            LoadUnitHoldings(0, false);
            bExcelClick = false;
            // The file name carries the current day in ddMMMyyyy form.
            string filename = "UnitHoldings_" + DateTime.Now.ToString("ddMMMyyyy") + ".xls";
            string excelStyles = "<style> " +
                                 ".txtLf { mso-number-format:\\@; } " +
                                 ".txtRt { mso-number-format:\\@; } " +
                                 ".txtCt { mso-number-format:\\@; } " +
                                 "</style>";
            // The response is cleared and replaced by the styles and the grid markup, sent as an
            // attachment with an Excel content type.
            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment; filename=" + filename);
            Response.ContentType = "application/excel";
            System.IO.StringWriter stringWrite = new System.IO.StringWriter();
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
            // Rendering happens after the flag is reset, but the hiding it caused was already
            // applied to the rows during the bind above.
            grdUnitHoldings.RenderControl(htmlWrite);
            Response.Write(excelStyles);
            Response.Write(stringWrite.ToString());
            grdUnitHoldings.AllowPaging = true;
            Response.End();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "imgExcel_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Left empty so RenderControl can write grdUnitHoldings into a string writer during export;
    /// the base version throws for a control rendered outside its server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }

    protected void grdUnitHoldings_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            switch (e.Row.RowType)
            {
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "grdUnitHoldings_RowCreated", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// The ButtonField command argument is the row index within the current page, which indexes
    /// DataKeys directly. The grid keeps its data keys across the postback, so reading them needs
    /// no rebind. Command names other than View and DelHolding reach GetTransferDetails and cause
    /// no action there.
    /// </summary>
    protected void grdUnitHoldings_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            DataKey dk = grdUnitHoldings.DataKeys[rowIndex];
            GetTransferDetails(e.CommandName, dk);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "grdUnitHoldings_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Copies the row's keys to the hidden fields for both commands. View saves the six values in
    /// ViewState under HoldingDetailsKey so detail paging can rebind, then switches from the list
    /// panel to the details panel. DelHolding needs delete permission and deletes only when the
    /// transaction value is OFFLINE; any other value shows message MF136 instead.
    /// </summary>
    protected void GetTransferDetails(string strTransactionType, DataKey dkUnitHoldings)
    {
        if (strTransactionType == "View" || strTransactionType == "DelHolding")
        {
            string strSchemeCode = dkUnitHoldings["203"].ToString();
            string strUserId = dkUnitHoldings["210"].ToString();
            string strGroupId = dkUnitHoldings["211"].ToString();
            string strAMCCode = dkUnitHoldings["204"].ToString();
            string strTransact = dkUnitHoldings["220"].ToString();
            string strFolioNo = dkUnitHoldings["219"].ToString();
            string strExchangeCode = dkUnitHoldings["202"].ToString();


            hidSchemeCode.Value = strSchemeCode;
            hidUserId.Value = strUserId;
            hidGroupId.Value = strGroupId;
            hidAMCCode.Value = strAMCCode;
            hidFolioNo.Value = strFolioNo;

            if (strTransactionType == "View")
            {
                ViewState["HoldingDetailsKey"] = new string[] { strSchemeCode, strUserId, strGroupId, strAMCCode, strFolioNo, strExchangeCode };
                BindData(strSchemeCode, strUserId, strGroupId, strAMCCode, strFolioNo, strExchangeCode);
                pnlUnitHoldings.Visible = false;
                pnlHoldingDetails.Visible = true;
            }
            else if (strTransactionType == "DelHolding" && isDelAllowed)
            {
                if (strTransact != "OFFLINE")
                {
                    SetErrorMessage(MsgManager.GetMsgCodeValue("MF136"), false);
                }
                else
                {
                    DeleteHoldings(strUserId, strGroupId, strAMCCode, strSchemeCode, strFolioNo);
                }

            }
        }
    }

    /// <summary>
    /// On success the list is reloaded from page 0 and the service's first message is shown. A
    /// failed response returns false with no message, and an exception is logged and also returns
    /// false.
    /// </summary>
    private bool DeleteHoldings(string strUserId, string strGroupId, string strAMCCode, string strSchemeCode, string strFolioNo)
    {
        try
        {
            GenericResponse objGenResp = MFManager.DeleteFolioDetails(strUserId, strGroupId, strAMCCode, strSchemeCode, strFolioNo,
                                      SessionManager.GetLoggedinUser.UserInfo.MFConString);

            if (objGenResp.ResponseStatus)
            {
                // Reloading refreshes the grid after the delete and keeps the current filters.
                LoadUnitHoldings(0, false);
                SetErrorMessage(Convert.ToString(objGenResp.Messages[0]), objGenResp.ResponseStatus);
                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmUnitHoldings.aspx", "DeleteHoldings", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            return false;
        }
    }


    /// <summary>
    /// Success and failure messages are shown the same way; bsuccess does not change the display.
    /// </summary>
    public void SetErrorMessage(string strMessage, bool bsuccess)
    {
        ShowCustomizedErrorMessage(strMessage, this.Page, this.GetType());
    }

    /// <summary>
    /// Admin rights come from ACL entry 36 for delete and 29 for purchase. Other users get both,
    /// and Page_Load may then withdraw purchase for inactive users.
    /// </summary>
    private void SetACLRestrictions()
    {
        if (GenericConfigManager.IsAdminUser)
        {
            isDelAllowed = ACLManager.IsACLAllowed(36);
            isPurchaseAllowed = ACLManager.IsACLAllowed(29);          
        }
        else
        {
            isDelAllowed = true;
            isPurchaseAllowed = true;            
        }
    }

    /// <summary>
    /// Per-request flags. bExcelClick is raised only during export, and SetACLRestrictions sets the
    /// two permission flags on each request before any row binds.
    /// </summary>
    bool bExcelClick = false,
         isDelAllowed = false,
         isPurchaseAllowed = false;
    /// <summary>
    /// Rows from the last successful load in this request; null until then.
    /// </summary>
    DataTable dtUnitHoldings = null;

    /// <summary>
    /// Fills ddlExchange with the code-1 exchange entries. When code 2 or 3 is active, it adds a
    /// combined Exchange entry and an All entry with value 0. With 1, 2 and 3 all active, the list
    /// reads All, the code-1 entry, then Exchange. With neither 2 nor 3 active, only code-1 entries
    /// appear and there is no All. The method also records in hdExchangeAllowed whether a non-admin
    /// may pick an exchange mode.
    /// </summary>
    private void BindExchangeList()
    {
        DataTable dtBindExchange = new DataTable();

        string strExchangeId = string.Empty;

        if (GenericConfigManager.IsAdminUser)
        {
            // Admins pass an empty exchange id to GetAllowedExchange along with their admin
            // status.
            dtBindExchange = MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(1, "MFExchangeMaster"),
                strExchangeId,
                GenericConfigManager.IsAdminUser);
            hdExchangeAllowed.Value = "0";
        }
        else
        {
            strExchangeId = SessionManager.GetLoggedinUser.UserMFExchangeId;

            dtBindExchange = MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(1, "MFExchangeMaster"),
                strExchangeId,
                GenericConfigManager.IsAdminUser);

            // A non-admin whose exchanges allow no exchange mode loses the mode filter row and
            // gets flag "1"; IsExchangeModeAllowed receives a copy of the table.
            if (!MFManager.IsExchangeModeAllowed(dtBindExchange.Copy()))
            {
                trMode.Visible = false;
                hdExchangeAllowed.Value = "1";
            }
            else
            {
                trMode.Visible = true;
                hdExchangeAllowed.Value = "0";
            }
        }

        int iCombinedExchange = 0;
        string strAllExchange = string.Empty;
        for (int i = 0; i < dtBindExchange.Rows.Count; i++)
        {
            // Only rows with code 2 or 3 and status 1 are combined; strAllExchange only records
            // whether any row matched.
            if ((dtBindExchange.Rows[i]["nExchangeCode"].ToString() == "2" &&
                 dtBindExchange.Rows[i]["nStatus"].ToString() == "1") ||
                (dtBindExchange.Rows[i]["nExchangeCode"].ToString() == "3" &&
                dtBindExchange.Rows[i]["nStatus"].ToString() == "1"))
            {
                if (strAllExchange == string.Empty)
                {
                    strAllExchange = dtBindExchange.Rows[i]["nExchangeCode"].ToString();
                    iCombinedExchange = Convert.ToInt32(dtBindExchange.Rows[i]["nExchangeCode"]);
                }
                else
                {
                    strAllExchange = strAllExchange + "," + dtBindExchange.Rows[i]["nExchangeCode"].ToString();
                    iCombinedExchange = iCombinedExchange + Convert.ToInt32(dtBindExchange.Rows[i]["nExchangeCode"]);
                }
            }
        }
        // The filter is set on the table's DefaultView, which is shared by anything using that
        // view, and cleared again after binding. ToTable with true keeps distinct name and code
        // pairs.
        DataView dvExchange = dtBindExchange.DefaultView;
        dvExchange.RowFilter = "nExchangeCode IN (" + "1" + ")";
        DataTable dtExchange = dvExchange.ToTable(true, "sExchangeName", "nExchangeCode");

        if (!string.IsNullOrEmpty(strAllExchange.Trim()))
        {
            // The combined entry's value is the sum of the codes, so 2 and 3 together give 5;
            // LoadUnitHoldings sends that integer as the exchange filter.
            DataRow dr = dtExchange.NewRow();
            dr["sExchangeName"] = "Exchange";
            dr["nExchangeCode"] = iCombinedExchange;
            dtExchange.Rows.Add(dr);
        }

        ddlExchange.DataSource = dtExchange;
        ddlExchange.DataTextField = "sExchangeName";
        ddlExchange.DataValueField = "nExchangeCode";
        ddlExchange.DataBind();
        dvExchange.RowFilter = string.Empty;

        // All is offered only when a combined entry exists.
        if (!string.IsNullOrEmpty(strAllExchange.Trim()))
        {
            ListItem li = new ListItem();
            li.Value = "0";
            li.Text = "All";
            ddlExchange.Items.Insert(0, li);
        }
    }

    /// <summary>
    /// Non-admins start on the exchange list, or on the folio type when no exchange mode is
    /// allowed; admins start on the group id of the client search.
    /// </summary>
    private void SetFocus()
    {
        if (!GenericConfigManager.IsAdminUser)
        {
            if (hdExchangeAllowed.Value == "1") //No Exchangemode allowed.                        
            {
                ddlFolioType.Focus();
            }
            else
            {
                ddlExchange.Focus();
            }
        }
        else
        {
            ClientIdSearchUC.GroupIdControl.Focus();
        }
    }

    /// <summary>
    /// Changing the exchange rebuilds the mode list for that exchange and reloads the fund list, so
    /// both fall back to All.
    /// </summary>
    protected void ddlExchange_SelectedIndexChanged(object sender, EventArgs e)
    {
        EnableDisableTransModeFields();
        BindAmc(Convert.ToInt32(ddlExchange.SelectedValue));
    }

    /// <summary>
    /// Reloads the fund list for one exchange and puts All, value 0, at the top. A failed response
    /// is logged, and the list is bound without data.
    /// </summary>
    private void BindAmc(int intSelExchange)
    {
        GenericResponse objGenResp = MFManager.GetMastersList(SessionManager.GetLoggedinUser.UserInfo.MFConString,
                                         SessionManager.GetLoggedinUser.XPlazaGroupId, intSelExchange);
        DataTable dtAMCBind = null;
        if (objGenResp.ResponseStatus)
        {
            dtAMCBind = objGenResp.ResponseDataset.Tables[0];
        }
        else
        {
            ErrorLog.WriteLog("frmOrderBook.aspx", "BindAmc", objGenResp.Messages[0].ToString());
        }
        ddlFundName.DataSource = dtAMCBind;
        ddlFundName.DataTextField = "sAMCName";
        ddlFundName.DataValueField = "sAMCCode";
        ddlFundName.DataBind();
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "All";
        ddlFundName.Items.Insert(0, li);
    }

    /// <summary>
    /// Hides the list, the details and the export icons. SetFocus runs last, and a page uses the
    /// last focus request it gets.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        try
        {
            btnBack.Visible = false;
            ddlExchange.Focus();
            imgExcel.Visible = false;
            imgPrint.Visible = false;
            grdUnitHoldings.Visible = false;
            pnlHoldingDetails.Visible = false;
            SetFocus();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Resets every filter and hides the grid without reloading. The mode and fund lists are
    /// rebuilt from the first exchange item, in the same order as an exchange change. The colour
    /// filter is reset only when colour coding is on, because only then was its list bound.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        grdUnitHoldings.Visible = false;
        ddlExchange.SelectedIndex = 0;
        EnableDisableTransModeFields();
        BindAmc(Convert.ToInt32(ddlExchange.SelectedValue));
        ddlFolioType.SelectedIndex = 0;
        ddlTransMode.SelectedIndex = 0;
        txtSchemeName.Text = string.Empty;
        txtFolioNo.Text = string.Empty;
        ClientIdSearchUC.ClearFields();
        lblMessage.Text = string.Empty;
        ddlView.SelectedIndex = 0;
        if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
        {
            ddlColorCodeAll.SelectedIndex = 0;
        }
        
    }

    #region grdUnitHoldingDetails event

    /// <summary>
    /// Detail paging rebinds from the six keys saved by GetTransferDetails; a missing or malformed
    /// entry leaves the grid as it is.
    /// </summary>
    protected void grdUnitHoldingDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            grdUnitHoldingDetails.PageIndex = e.NewPageIndex;
            string[] arrHoldingKey = ViewState["HoldingDetailsKey"] as string[];
            if (arrHoldingKey != null && arrHoldingKey.Length == 6)
            {
                BindData(arrHoldingKey[0], arrHoldingKey[1], arrHoldingKey[2], arrHoldingKey[3], arrHoldingKey[4], arrHoldingKey[5]);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewHoldingDetails.aspx", "grdUnitHoldingDetails_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Binds the detail grid by cell position. Cell 3 becomes the installment text built from cells
    /// 3, 8 and 9. The scheme label takes cell 0, and the NAV label takes sNAV and dtNAVDate, so
    /// the last data row bound sets both labels.
    /// </summary>
    protected void grdUnitHoldingDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int iCellNo = 0; iCellNo < e.Row.Cells.Count; iCellNo++)
                {
                    e.Row.Cells[iCellNo].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[iCellNo].Text);
                }
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[3].Text = MFCommonMethods.GetInstallments(e.Row.Cells[3].Text,
                                                                       e.Row.Cells[8].Text, e.Row.Cells[9].Text);
                lblSchemeNameVal.Text = e.Row.Cells[0].Text;
                DataRowView drv = (DataRowView)e.Row.DataItem;

                if (!string.IsNullOrEmpty(drv["sNAV"].ToString()))
                {
                    lblNAV.Text = drv["sNAV"].ToString() + " as on " + drv["dtNAVDate"].ToString();
                }
            }
            // Cells 0, 1, 8 and 9 feed the labels and the installment text but are hidden in
            // header, data and footer rows; pager and empty rows are skipped because they lack
            // those cells.
            if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                e.Row.Cells[0].Visible = false;
                e.Row.Cells[1].Visible = false;
                e.Row.Cells[8].Visible = false;
                e.Row.Cells[9].Visible = false;
            }
            // The footer nets units over the whole data source, not just the current page. Types
            // P, DR, SIP, TI, SI, IH, MF and EHA add and any other type subtracts, so P 100 and R
            // 30 give 70.0000. This relies on DataSource being the DataTable that BindData set in
            // this request.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Font.Bold = true;
                foreach (DataRow drv in ((DataTable)grdUnitHoldingDetails.DataSource).Rows)
                {
                    if (drv["Transaction Type"].ToString() == "P" || drv["Transaction Type"].ToString() == "DR" || drv["Transaction Type"].ToString() == "SIP" || drv["Transaction Type"].ToString() == "TI" || drv["Transaction Type"].ToString() == "SI" || drv["Transaction Type"].ToString() == "IH" || drv["Transaction Type"].ToString() == "MF" || drv["Transaction Type"].ToString() == "EHA")
                    {
                        dblTotalUnits = dblTotalUnits + Convert.ToDouble(drv["Units"]);
                    }
                    else
                    {
                        dblTotalUnits = dblTotalUnits - Convert.ToDouble(drv["Units"]);
                    }
                }
                e.Row.Cells[4].Text = dblTotalUnits.ToString("0.0000");
                if (lblNAV.Text.Trim() != string.Empty)
                {
                    // NAV is read back from the label text before its first space, rounded to four
                    // places, and multiplied by the units to give the holding value: 25.1234 and
                    // 70 units give 1758.638, shown as 1758.64. A failed parse leaves the NAV at
                    // 0, so the value shows 0.00.
                    if (double.TryParse(lblNAV.Text.Substring(0, lblNAV.Text.IndexOf(" ")), out dblNAV))
                    {
                        dblNAV = Math.Round(dblNAV, 4);
                    }
                }
                dblNAV = dblNAV * dblTotalUnits;
                lblHoldings.Text = dblNAV.ToString("0.00");
            }            
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewHoldingDetails.aspx", "grdUnitHoldingDetails_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Running totals for the detail footer; they start at zero for each request and change only
    /// while the footer binds.
    /// </summary>
    double dblTotalUnits = 0.0, dblNAV = 0.0;

    /// <summary>
    /// Shows the client and group for admins, fetches the holding's transactions and binds them,
    /// then fills the mode and status labels from the first row of the second table. The exchange
    /// code is used only for display: the mode row is hidden for code 1, and for codes 2 and 3 a
    /// mode reading Web is shown as Physical. A failed response hides the scheme and user blocks
    /// and does not rebind the grid.
    /// </summary>
    private void BindData(string strSchemeCode, string strClientId, string strGroupId, string strAMCCode, string strFolioNo,string strExchCode)
    {
        try
        {
            if (GenericConfigManager.IsAdminUser)
            {
                divUserDetails.Visible = true;
                lblClientId.Text = GenericMethods.GetCombinedClientIdGroupId(strClientId, strGroupId);
                lblGroupId.Text = strGroupId;
                divGroupIdText.InnerText = strGroupIdText;
            }
            GenericResponse objGenResp = MFManager.GetUserUnitHoldingsDetails(strClientId, strGroupId, strSchemeCode, strAMCCode, strFolioNo,
                                                                              SessionManager.GetLoggedinUser.UserInfo.MFConString);
            if (objGenResp.ResponseStatus)
            {
                grdUnitHoldingDetails.DataSource = objGenResp.ResponseDataset.Tables[0];
                grdUnitHoldingDetails.DataBind();
                // The summary table may have no rows, in which case the mode and status labels
                // keep whatever they already held.
                if (objGenResp.ResponseDataset.Tables[1] != null && objGenResp.ResponseDataset.Tables[1].Rows.Count > 0)
                {
                    if (strExchCode != "1")
                    {
                        divTransMode.Visible = true;
                    }
                    else
                    {
                        divTransMode.Visible = false;
                    }
                    // The mode text comes from sTransactionMode through GetAllocationModeText, the
                    // same conversion the list grid uses for column 217.
                    lblTransModeVal.Text = MFCommonMethods.GetAllocationModeText(objGenResp.ResponseDataset.Tables[1].Rows[0]["sTransactionMode"].ToString());
                    if (strExchCode == "3" ||
                        strExchCode == "2")
                    {

                        if (lblTransModeVal.Text == "Web")
                        {
                            lblTransModeVal.Text = "Physical";
                        }
                    }
                    // Status 1 and 0 read Active and InActive; any other value leaves the label
                    // unchanged.
                    if (objGenResp.ResponseDataset.Tables[1].Rows[0]["nStatus"].ToString() == "1")
                    {
                        lblStatus.Text = "Active";
                    }
                    else if (objGenResp.ResponseDataset.Tables[1].Rows[0]["nStatus"].ToString() == "0")
                    {
                        lblStatus.Text = "InActive";
                    }
                }
            }
            else
            {
                divSchemeName.Visible = false;
                divUserDetails.Visible = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewHoldingDetails.aspx", "BindData", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #endregion

    /// <summary>
    /// Returning from the details reloads the list at page 0 with the existing columns and swaps
    /// the panels back.
    /// </summary>
    protected void btnBackUH_Click(object sender, EventArgs e)
    {
        try
        {
            LoadUnitHoldings(0, false);
            pnlHoldingDetails.Visible = false;
            pnlUnitHoldings.Visible = true;
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewHoldingDetails.aspx", "btnBack_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Rebuilds the mode list for the selected exchange, with All (A) selected. Exchange All adds
    /// Demat, Web and Physical; code 1 adds only Web; any other value adds Demat and Physical. The
    /// values A, D, P and E go to GetUnitHolding, and clearing first stops repeated calls from
    /// duplicating items.
    /// </summary>
    protected void EnableDisableTransModeFields()
    {
        ddlTransMode.Items.Clear();

        if (ddlExchange.SelectedValue == "0")
        {
            ddlTransMode.Items.Add(new ListItem("All", "A") { Selected = true });
            ddlTransMode.Items.Add(new ListItem("Demat", "D"));
            ddlTransMode.Items.Add(new ListItem("Web", "P"));
            ddlTransMode.Items.Add(new ListItem("Physical", "E"));
        }
        else if (ddlExchange.SelectedValue == "1")
        {
            ddlTransMode.Items.Add(new ListItem("All", "A") { Selected = true });
            ddlTransMode.Items.Add(new ListItem("Web", "P"));
        }
        else
        {
            ddlTransMode.Items.Add(new ListItem("All", "A") { Selected = true });
            ddlTransMode.Items.Add(new ListItem("Demat", "D"));
            ddlTransMode.Items.Add(new ListItem("Physical", "E"));
        }
    }
}
