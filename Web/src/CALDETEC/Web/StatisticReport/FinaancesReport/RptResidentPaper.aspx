<%@ Page Language="C#" AutoEventWireup="false" ClassName="RptResidentPaper_aspx" Inherits="Sales.StatisticReport.FinaancesReport.RptResidentPaper" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCReportSelect.ascx" TagName="UCReportSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:DataGrid ID="dgdReport" runat="server" />
<uc1:UCReportSelect ID="myUCReportSelect" runat="server" />
</form>
</body>
</html>
