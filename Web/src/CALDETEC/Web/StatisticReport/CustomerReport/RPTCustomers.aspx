<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTCustomers_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.RPTCustomers" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label11" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdSale" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvStatStart" runat="server" ControlToValidate="txtStatStart" />
<asp:RequiredFieldValidator ID="rfvStatEnd" runat="server" ControlToValidate="txtStatEnd" />
<asp:RangeValidator ID="rngStatStart" runat="server" ControlToValidate="txtStatStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="rngStatEnd" runat="server" ControlToValidate="txtStatEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:Label ID="lblRptName" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
统计结束日期 <asp:TextBox ID="txtStatEnd" runat="server" />
<asp:Label ID="Label6" runat="server" />
统计开始日期 <asp:TextBox ID="txtStatStart" runat="server" />
<asp:Label ID="Label5" runat="server" />
客户状态 <asp:DropDownList ID="ddlCustState" runat="server" />
<asp:Label ID="Label2" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
