<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_ClientIdUC" %>
<asp:Label ID="lblGroupId" runat="server" AssociatedControlID="ddlGroupId" />
<asp:DropDownList ID="ddlGroupId" runat="server" />
<asp:Label ID="lblClientId" runat="server" AssociatedControlID="txtClientId" Text="Client Id" />
<asp:TextBox ID="txtClientId" runat="server" />
