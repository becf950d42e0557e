<%@ Page Language="C#" AutoEventWireup="true" Inherits="MF_frmMFTriggerBook" %>
<%@ Register TagPrefix="uc" TagName="ClientIdSearch" Src="~/UserControls/ClientIdSearchUC.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MF Trigger Book</title>
    <script type="text/javascript" src="/stubs/ScripWindow.js"></script>
    <script type="text/javascript">
        function GetRowBoxes() {
            var arrBoxes = document.getElementById('<%= grdOrderBook.ClientID %>').querySelectorAll('input[type=checkbox]');
            return Array.prototype.filter.call(arrBoxes, function (objBox) { return objBox.id.indexOf('chkSelectAll') < 0; });
        }
        function SelectRejectOrders(objHeaderBox) {
            GetRowBoxes().forEach(function (objBox) { objBox.checked = objHeaderBox.checked; });
            return true;
        }
        function MarkRejectAll(objRowBox) {
            var objHeaderBox = document.querySelector('input[id*=chkSelectAll]');
            objHeaderBox.checked = GetRowBoxes().every(function (objBox) { return objBox.checked; });
            return true;
        }
        function ToggleFilter() {
            var objFilter = document.getElementById('<%= divFilter2.ClientID %>');
            var bClosed = objFilter.style.display == 'none';
            objFilter.style.display = bClosed ? '' : 'none';
            document.getElementById('<%= hdFilter.ClientID %>').value = bClosed ? '0' : '1';
            return false;
        }
    </script>
</head>
<body>
    <form id="frmTriggerBook" runat="server">
        <asp:HiddenField ID="hdFilter" runat="server" />
        <asp:HiddenField ID="hdAdminUser" runat="server" Value="true" />
        <asp:HiddenField ID="hdExchangeAllowed" runat="server" />
        <h3>MF Trigger Book</h3>
        <div id="divClientId" runat="server" visible="false">
            Client Id / <%= strGroupIdText %>: <uc:ClientIdSearch ID="ClientIdSearchUC" runat="server" />
        </div>
        <div>
            <span id="divMode" runat="server">Exchange:
                <asp:DropDownList ID="ddlExchange" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExchange_SelectedIndexChanged" />
            </span>
            Fund House: <asp:DropDownList ID="ddlAMCName" runat="server" />
            Status:
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="0" Text="All" />
                <asp:ListItem Value="1" Text="Pending" />
                <asp:ListItem Value="2" Text="Executed" />
                <asp:ListItem Value="3" Text="Cancelled" />
            </asp:DropDownList>
            <a id="lnkFilter" href="#" onclick="return ToggleFilter();">More filters</a>
        </div>
        <div id="divFilter2" runat="server">
            Purchase/Redeem:
            <asp:DropDownList ID="ddlTransaction" runat="server">
                <asp:ListItem Value="0" Text="All" />
                <asp:ListItem Value="P" Text="Purchase" />
                <asp:ListItem Value="R" Text="Redemption" />
            </asp:DropDownList>
            Trigger Type:
            <asp:DropDownList ID="ddlTriggerType" runat="server">
                <asp:ListItem Value="0" Text="All" />
                <asp:ListItem Value="NAV" Text="NAV" />
                <asp:ListItem Value="INDEX" Text="INDEX" />
            </asp:DropDownList>
            Scheme Name: <asp:TextBox ID="txtSchemeName" runat="server" />
        </div>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
        <asp:Label ID="lblMessage" runat="server" />
        <asp:GridView ID="grdOrderBook" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" DataKeyNames="nTriggerID"
            OnRowDataBound="grdOrderBook_RowDataBound" OnPageIndexChanging="grdOrderBook_PageIndexChanging" OnRowCommand="grdOrderBook_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:CheckBox ID="chkSelectAll" runat="server" /></HeaderTemplate>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField />
                <asp:TemplateField />
                <asp:BoundField DataField="UserID" HeaderText="ClientId" />
                <asp:BoundField DataField="GroupID" HeaderText="GroupId" />
                <asp:BoundField DataField="Scheme_Name" HeaderText="SchemeName" />
                <asp:BoundField DataField="sAMCName" HeaderText="AMCName" />
                <asp:BoundField DataField="sTransactionType" HeaderText="TransactionType" />
                <asp:BoundField DataField="nAmount" HeaderText="Amount" />
                <asp:BoundField DataField="sTriggerType" HeaderText="TriggerType" />
                <asp:BoundField DataField="sStatus" HeaderText="Status" />
                <asp:BoundField DataField="nTriggerValue" HeaderText="TriggerValue" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnCancelOrders" runat="server" Text="Cancel Selected" Visible="false" OnClick="btnCancelOrders_Click" />
    </form>
</body>
</html>
