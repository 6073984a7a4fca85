<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportBigSubscribe_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportBigSubscribe_Data" %>
<%@ Register Src="~/CALDETEC/Web/StatisticReport/ReportDisplay/UCCustomField.ascx" TagName="UCCustomField" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lbltable" runat="server" />
<asp:TextBox ID="txtBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:DataGrid ID="dgdReport" runat="server" AutoGenerateColumns="false" />
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtLocation" style="display:none" runat="server" />
<asp:ImageButton ID="ibtHistoryback" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtSet" runat="server" AlternateText="设置" />
<asp:Table ID="tblHead" runat="server" />
<uc1:UCCustomField ID="MyUCCustomField" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
