<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTMortagageStatSet_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTMortagageStatSet" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
起始时间 <asp:TextBox ID="txtTimeFm" runat="server" />
结束时间 <asp:TextBox ID="txtTimeTo" runat="server" />
<asp:Label ID="lblMortagageStatRpt" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
</form>
</body>
</html>
