<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTSalesDetail_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTSalesDetail" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
销售状态 <asp:DropDownList ID="ddlSaleState" runat="server"><asp:ListItem Value="3">认购</asp:ListItem><asp:ListItem Value="4">签约</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" />
<asp:Label ID="Label7" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label8" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
开始日期 <asp:TextBox ID="txtPutStart" runat="server" />
结束日期 <asp:TextBox ID="txtPutEnd" runat="server" />
统计开始日期 <asp:TextBox ID="txtStatStart" runat="server" />
统计结束日期 <asp:TextBox ID="txtStatEnd" runat="server" />
房屋用途 <asp:DropDownList ID="ddlHouseUse" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label10" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:DataGrid ID="dgdSale" runat="server" />
客户名称 <asp:TextBox ID="txtCustName" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvPutStart" runat="server" ControlToValidate="txtPutStart" />
<asp:RequiredFieldValidator ID="rfvPutEnd" runat="server" ControlToValidate="txtPutEnd" />
<asp:RequiredFieldValidator ID="rfvStatStart" runat="server" ControlToValidate="txtStatStart" />
<asp:RequiredFieldValidator ID="rfvStatEnd" runat="server" ControlToValidate="txtStatEnd" />
<asp:RangeValidator ID="rngPutStart" runat="server" ControlToValidate="txtPutStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="rngPutEnd" runat="server" ControlToValidate="txtPutEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:RangeValidator ID="rngStatStart" runat="server" ControlToValidate="txtStatStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="rngStatEnd" runat="server" ControlToValidate="txtStatEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:Label ID="lblRptName" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
