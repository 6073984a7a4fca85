<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTCustomersStat_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTCustomersStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:Label ID="lblTital" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtTotalType" style="display:none" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="第一栏" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:DataGrid ID="dgdSalesReport" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="第二栏" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="第三栏" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
月份 <asp:DropDownList ID="ddlMonth" runat="server" />
结束年份 <asp:DropDownList ID="ddlYearEnd" runat="server" AutoPostBack="true" />
结束月份 <asp:DropDownList ID="ddlMonthEnd" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblDaySale" runat="server" />
<asp:Label ID="lblSaleTotalAnaly" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblStaticsDate" runat="server" />
</form>
</body>
</html>
