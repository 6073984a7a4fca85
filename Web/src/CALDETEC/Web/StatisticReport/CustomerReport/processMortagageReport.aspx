<%@ Page Language="C#" AutoEventWireup="false" ClassName="processMortagageReport_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.processMortagageReport" %>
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
<uc1:UCReportSelect ID="myUCReportSelect" runat="server" />
</form>
</body>
</html>
