<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingRoomDiscount_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingRoomDiscount" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:RadioButton ID="rbAllBuilding" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rbAllPeriod" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rbAllRegion" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" />
<asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlProject" DataValueField="nProjectID" DataTextField="sProjectName" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rbtDefault" runat="server" AutoPostBack="true" />
<asp:Table ID="tblSales" runat="server" />
<asp:TextBox ID="txtnDiscountID" runat="server" />
<asp:TextBox ID="txtTitle" runat="server" />
<asp:TextBox ID="txtDiscription" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtProdIDlst" runat="server" />
<asp:Label ID="lblSaveRoomEntity" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblRegion" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:Label ID="lblBuildingActiveX" runat="server" />
<asp:Label ID="lblContent" runat="server" />
<asp:RadioButton ID="rbAllProject" runat="server" AutoPostBack="true" />
<asp:Button ID="Button1" runat="server" Text="确定" />
<asp:Panel ID="pnlBuildTable" runat="server" />
<asp:CheckBoxList ID="cklstProduct" runat="server" AutoPostBack="true" />
<asp:Panel ID="pnlProdTable" runat="server" />
<asp:TextBox ID="txtNo" runat="server" />
<asp:TextBox ID="txtROP" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
</form>
</body>
</html>
