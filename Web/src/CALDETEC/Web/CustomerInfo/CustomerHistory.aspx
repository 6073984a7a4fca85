<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerHistory_aspx" Inherits="SaleWeb.CustomerInfo.CustomerHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCustomerHistory" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHistoryID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sOtherInfo" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlHistory" runat="server" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtHistoryID" style="display:none" runat="server" Text="0" />
描述 <asp:TextBox ID="txtDescription" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
