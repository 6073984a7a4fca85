<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTTemporaryDealBack_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTTemporaryDealBack" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label9" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label5" runat="server" />
<asp:DropDownList ID="ddlYear" runat="server" />
<asp:DropDownList ID="ddlMonth" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblRptName" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdSale" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label13" runat="server" />
<asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true"><asp:ListItem Value="-1">=所有=</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtStatStart" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label12" runat="server" />
<asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true"><asp:ListItem Value="-1">=所有=</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label14" runat="server" />
<asp:DropDownList ID="ddlHouse" runat="server"><asp:ListItem Value="-1">=所有=</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtStatEnd" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:TextBox ID="txtCustName" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtPutStart" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:TextBox ID="txtPutEnd" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlHouseUse" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:DropDownList ID="ddlSaleState" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
