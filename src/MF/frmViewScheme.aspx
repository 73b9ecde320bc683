<%@ Page Language="C#" AutoEventWireup="true" Inherits="MF_frmViewScheme" %>
<!DOCTYPE html>
<html>
<head>
    <title>View Scheme</title>
</head>
<body>
    <form id="frmViewScheme" runat="server">
        <asp:DetailsView ID="dvScheme" runat="server" AutoGenerateRows="false" EmptyDataText="Scheme not found.">
            <Fields>
                <asp:BoundField DataField="sSchemeCode" HeaderText="Scheme Code" />
                <asp:BoundField DataField="sSchemeName" HeaderText="Scheme Name" />
                <asp:BoundField DataField="sAMCName" HeaderText="AMC" />
                <asp:BoundField DataField="sExchangeName" HeaderText="Exchange" />
                <asp:BoundField DataField="nNAV" HeaderText="NAV" />
                <asp:BoundField DataField="dtNAVDate" HeaderText="NAV Date" DataFormatString="{0:dd-MMM-yyyy}" />
                <asp:BoundField DataField="sColorDescription" HeaderText="Risk" />
            </Fields>
        </asp:DetailsView>
        <input type="button" value="Close" onclick="window.close();" />
    </form>
</body>
</html>
