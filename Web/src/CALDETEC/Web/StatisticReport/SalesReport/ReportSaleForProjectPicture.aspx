<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleForProjectPicture_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleForProjectPicture" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblDetail" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblFirst" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="lblThird" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtReportLevel" style="display:none" runat="server" />
<asp:TextBox ID="txtStatLevel" style="display:none" runat="server" />
<asp:ImageButton ID="ibtHistoryback" runat="server" AlternateText="返回" />
<asp:TextBox ID="txtHistoryUrl" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
