<%@ Page Language="C#" AutoEventWireup="false" ClassName="EmptyHouseDetail_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.EmptyHouseDetail_Data" %>
<%@ Register Src="~/CALDETEC/Web/StatisticReport/ReportDisplay/UCCustomField.ascx" TagName="UCCustomField" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox1" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtHistoryback" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtSet" runat="server" AlternateText="设置" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:Table ID="tblHead" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" AutoGenerateColumns="false" />
<asp:TextBox ID="txtCompanyID" runat="server" />
<asp:TextBox ID="txtStatisticPoint" runat="server" />
<asp:TextBox ID="txtGroupName" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtStatTypeName" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<div id="DivSaleData" runat="server"></div>
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtBuildingID" runat="server" />
<asp:TextBox ID="txtRegionID" runat="server" />
<uc1:UCCustomField ID="MyUCCustomField" runat="server" />
</form>
</body>
</html>
