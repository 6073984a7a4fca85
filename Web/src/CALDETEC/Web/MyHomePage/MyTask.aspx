<%@ Page Language="C#" AutoEventWireup="false" ClassName="MyTask_aspx" Inherits="SaleWeb.MyHomePage.MyTask" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtTaskType" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnRoleID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdTask" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="nSystemOperateID" /><asp:ButtonColumn CommandName="Select" DataTextField="sHouseName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dtFinishTimeLimit" /></Columns></asp:DataGrid>
</form>
</body>
</html>
