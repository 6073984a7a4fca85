<%@ Page Language="C#" AutoEventWireup="false" ClassName="SignReturnReport_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.SignReturnReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="Label2" runat="server" />
年份 <asp:TextBox ID="txtYear" runat="server" />
<asp:Label ID="tfrc" runat="server" />
月份 <asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem Value="1">1月</asp:ListItem><asp:ListItem Value="2">2月</asp:ListItem><asp:ListItem Value="3">3月</asp:ListItem><asp:ListItem Value="4">4月</asp:ListItem><asp:ListItem Value="5">5月</asp:ListItem><asp:ListItem Value="6">6月</asp:ListItem><asp:ListItem Value="7">7月</asp:ListItem><asp:ListItem Value="8">8月</asp:ListItem><asp:ListItem Value="9">9月</asp:ListItem><asp:ListItem Value="10">10月</asp:ListItem><asp:ListItem Value="11">11月</asp:ListItem><asp:ListItem Value="12">12月</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="导出" />
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtYear" ErrorMessage="年份不能为空！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtYear" Type="Integer" MinimumValue="1900" MaximumValue="9999" ErrorMessage="年份必须是1900到9999之间的整数！" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
