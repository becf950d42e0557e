<%@ Control Language="C#" Inherits="UserControls.ClientIdSearchUC" %>
<asp:TextBox ID="txtClientId" runat="server" MaxLength="20" />
<asp:DropDownList ID="ddlGroupId" runat="server" DataTextField="GroupId" DataValueField="GroupId" />
