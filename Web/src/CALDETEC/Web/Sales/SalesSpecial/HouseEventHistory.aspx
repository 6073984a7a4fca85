<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseEventHistory_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.HouseEventHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblHouseArea" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<asp:DataGrid ID="dgdHouseEvent" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nEventType" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nHouseEventID" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="dtHappenDateTime" /><asp:BoundColumn DataField="sExecutor" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
