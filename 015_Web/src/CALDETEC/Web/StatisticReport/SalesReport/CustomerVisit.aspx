<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerVisit_aspx" Inherits="Sale1214.StatisticReport.SalesReport.CustomerVisit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="tfrc" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<asp:ImageButton ID="ImageButton2" runat="server" />
<asp:DropDownList ID="ddlMonth" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtYear" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator1" runat="server" Visible="false" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
