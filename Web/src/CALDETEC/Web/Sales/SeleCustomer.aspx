<%@ Page Language="C#" AutoEventWireup="false" ClassName="SeleCustomer_aspx" Inherits="Web.Sales.SeleCustomer" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sContractNo" /><asp:BoundColumn DataField="dtSalesTime" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
</form>
</body>
</html>
