<%@ Page Language="C#" AutoEventWireup="true" Inherits="MF_frmUnitHoldings" EnableEventValidation="false" %>
<%@ Register Src="~/UserControls/ClientIdUC.ascx" TagName="ClientIdUC" TagPrefix="uc1" %>
<%@ Register Assembly="UnitHoldings" Namespace="FTWebControl" TagPrefix="ft" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Unit Holdings</title>
    <style type="text/css">
        .tcR { color: #c00000; }
        .tcB { color: #0000c0; }
        .txtLf { text-align: left; }
        .txtRt { text-align: right; }
        .txtCt { text-align: center; }
        .mL2 { margin-left: 2px; }
        .mwRwCsr { cursor: default; opacity: 0.4; }
    </style>
    <script type="text/javascript" src="/stubs/OrderEntry.js"></script>
</head>
<body>
    <form id="frmMFUnitHoldings" runat="server">
        <asp:ScriptManager ID="smOrderBook" runat="server" />
        <script type="text/javascript">
            function PopUpVS(strUrl, strSessionId) {
                window.open(strUrl, 'VS' + strSessionId, 'width=600,height=400,scrollbars=yes,resizable=yes');
                return false;
            }
            function PrintUnitHoldings() {
                var objWindow = window.open('', 'PrintUnitHoldings');
                objWindow.document.write('<html><head><title>Unit Holdings</title></head><body>' +
                                         document.getElementById('grdUnitHoldings').outerHTML + '</body></html>');
                objWindow.document.close();
                objWindow.print();
                return false;
            }
        </script>
        <div id="divClientId" runat="server" visible="false">
            <uc1:ClientIdUC ID="ClientIdSearchUC" runat="server" />
        </div>
        <div id="divFilter" runat="server">
            <table>
                <tr id="trMode" runat="server">
                    <td><ft:FTWebLabel ID="lblAMC" runat="server" Text="Exchange" /></td>
                    <td>
                        <asp:DropDownList ID="ddlExchange" runat="server" AutoPostBack="true"
                                          OnSelectedIndexChanged="ddlExchange_SelectedIndexChanged" />
                    </td>
                    <td><ft:FTWebLabel ID="FTWebLabel1" runat="server" Text="Trans Mode" /></td>
                    <td>
                        <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
                            <ContentTemplate>
                                <asp:DropDownList ID="ddlTransMode" runat="server" />
                            </ContentTemplate>
                            <Triggers>
                                <asp:AsyncPostBackTrigger ControlID="ddlExchange" EventName="SelectedIndexChanged" />
                            </Triggers>
                        </asp:UpdatePanel>
                    </td>
                </tr>
                <tr id="trFolio" runat="server">
                    <td><ft:FTWebLabel ID="FTWebLabel2" runat="server" Text="Folio Type" /></td>
                    <td><asp:DropDownList ID="ddlFolioType" runat="server" /></td>
                    <td><asp:Label ID="lblFolioNo" runat="server" Text="Folio No" /></td>
                    <td><asp:TextBox ID="txtFolioNo" runat="server" /></td>
                </tr>
                <tr>
                    <td><ft:FTWebLabel ID="FTWebLabel3" runat="server" Text="Fund" /></td>
                    <td>
                        <asp:UpdatePanel ID="updateddl" runat="server" UpdateMode="Conditional">
                            <ContentTemplate>
                                <asp:DropDownList ID="ddlFundName" runat="server" />
                            </ContentTemplate>
                            <Triggers>
                                <asp:AsyncPostBackTrigger ControlID="ddlExchange" EventName="SelectedIndexChanged" />
                            </Triggers>
                        </asp:UpdatePanel>
                    </td>
                    <td><ft:FTWebLabel ID="FTWebLabel4" runat="server" Text="Scheme Name" /></td>
                    <td><asp:TextBox ID="txtSchemeName" runat="server" /></td>
                </tr>
                <tr>
                    <td><ft:FTWebLabel ID="FTWebLabel12" runat="server" Text="View" /></td>
                    <td>
                        <asp:DropDownList ID="ddlView" runat="server">
                            <asp:ListItem Text="All" Value="-1" />
                            <asp:ListItem Text="Active" Value="1" />
                            <asp:ListItem Text="InActive" Value="0" />
                        </asp:DropDownList>
                    </td>
                    <td id="tdtxtColorCodeAll" runat="server"><ft:FTWebLabel ID="txtColorCode" runat="server" Text="Risk Colour" /></td>
                    <td id="tdddlColorCodeAll" runat="server"><asp:DropDownList ID="ddlColorCodeAll" runat="server" /></td>
                </tr>
                <tr>
                    <td colspan="4">
                        <ft:FTWebButton ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
                        <ft:FTWebButton ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
                    </td>
                </tr>
            </table>
        </div>
        <asp:Panel ID="pnlUnitHoldings" runat="server">
            <ft:FTWebButton ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
            <asp:ImageButton ID="imgExcel" runat="server" AlternateText="Export to Excel" OnClick="imgExcel_Click" />
            <asp:ImageButton ID="imgPrint" runat="server" AlternateText="Print" OnClientClick="return PrintUnitHoldings();" />
            <asp:Label ID="lblMessage" runat="server" />
            <input type="hidden" id="hidRowId" runat="server" />
            <asp:GridView ID="grdUnitHoldings" runat="server" AutoGenerateColumns="false" AllowPaging="true"
                          ShowFooter="true" EmptyDataText="No holdings found."
                          OnRowDataBound="grdUnitHoldings_RowDataBound" OnRowCreated="grdUnitHoldings_RowCreated"
                          OnRowCommand="grdUnitHoldings_RowCommand" OnPageIndexChanging="grdUnitHoldings_PageIndexChanging" />
        </asp:Panel>
        <input type="hidden" id="hidSchemeCode" runat="server" />
        <input type="hidden" id="hidUserId" runat="server" />
        <input type="hidden" id="hidGroupId" runat="server" />
        <input type="hidden" id="hidAMCCode" runat="server" />
        <input type="hidden" id="hidFolioNo" runat="server" />
        <asp:HiddenField ID="hdExchangeAllowed" runat="server" />
        <asp:Panel ID="pnlHoldingDetails" runat="server" Visible="false">
            <div id="divUserDetails" runat="server" visible="false">
                <ft:FTWebLabel ID="FTWebLabel5" runat="server" Text="Client Id" />
                <asp:Label ID="lblClientId" runat="server" />
                <div id="divGroupIdText" runat="server"><ft:FTWebLabel ID="FTWebLabel6" runat="server" Text="Group Id" /></div>
                <asp:Label ID="lblGroupId" runat="server" />
            </div>
            <div id="divSchemeName" runat="server">
                <ft:FTWebLabel ID="FTWebLabel7" runat="server" Text="Scheme Name" />
                <asp:Label ID="lblSchemeNameVal" runat="server" />
            </div>
            <div id="divTransMode" runat="server">
                <ft:FTWebLabel ID="FTWebLabel8" runat="server" Text="Trans Mode" />
                <asp:Label ID="lblTransModeVal" runat="server" />
            </div>
            <div id="div2" runat="server">
                <ft:FTWebLabel ID="FTWebLabel9" runat="server" Text="Status" />
                <asp:Label ID="lblStatus" runat="server" />
            </div>
            <div id="divNAV" runat="server">
                <ft:FTWebLabel ID="FTWebLabel10" runat="server" Text="NAV" />
                <asp:Label ID="lblNAV" runat="server" />
            </div>
            <div id="divHoldings" runat="server">
                <ft:FTWebLabel ID="FTWebLabel11" runat="server" Text="Holding Value" />
                <asp:Label ID="lblHoldings" runat="server" />
            </div>
            <asp:GridView ID="grdUnitHoldingDetails" runat="server" AutoGenerateColumns="false" AllowPaging="true"
                          PageSize="10" ShowFooter="true"
                          OnRowDataBound="grdUnitHoldingDetails_RowDataBound"
                          OnPageIndexChanging="grdUnitHoldingDetails_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="Scheme Name" HeaderText="Scheme Name" />
                    <asp:BoundField DataField="Trans Id" HeaderText="Trans Id" />
                    <asp:BoundField DataField="Date" HeaderText="Date" DataFormatString="{0:dd-MMM-yyyy}" />
                    <asp:BoundField DataField="Transaction Type" HeaderText="Transaction" />
                    <asp:BoundField DataField="Units" HeaderText="Units" />
                    <asp:BoundField DataField="Price" HeaderText="Price" />
                    <asp:BoundField DataField="Amount" HeaderText="Amount" />
                    <asp:BoundField DataField="Folio No" HeaderText="Folio No" />
                    <asp:BoundField DataField="Installment No" HeaderText="Installment No" />
                    <asp:BoundField DataField="Total Installments" HeaderText="Total Installments" />
                </Columns>
            </asp:GridView>
            <ft:FTWebButton ID="btnBackUH" runat="server" Text="Back" OnClick="btnBackUH_Click" />
            <input type="hidden" id="hidBackMenuId" runat="server" />
        </asp:Panel>
    </form>
</body>
</html>
