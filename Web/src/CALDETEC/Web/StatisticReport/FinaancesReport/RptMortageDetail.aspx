<%@ Page Language="C#" AutoEventWireup="false" ClassName="RptMortageDetail_aspx" Inherits="Sales.StatisticReport.FinaancesReport.RptMortageDetail" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCReportSelect.ascx" TagName="UCReportSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
开盘开始日期 <asp:TextBox ID="txtBeginSaleStartDate" runat="server" />
开盘结束日期 <asp:TextBox ID="txtBeginSaleEndDate" runat="server" />
<uc1:UCReportSelect ID="myUCReportSelect" runat="server" />
</form>
</body>
</html>
