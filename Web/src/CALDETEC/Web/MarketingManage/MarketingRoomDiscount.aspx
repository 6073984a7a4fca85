<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingRoomDiscount_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingRoomDiscount" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
所有楼栋 <asp:RadioButton ID="rbAllBuilding" runat="server" AutoPostBack="true" />
当前项目下的所有期 <asp:RadioButton ID="rbAllPeriod" runat="server" AutoPostBack="true" />
当前项目下的所有小区 <asp:RadioButton ID="rbAllRegion" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" />
分期 <asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProject" DataValueField="nProjectID" DataTextField="sProjectName" runat="server" AutoPostBack="true" />
选择具体房间 <asp:RadioButton ID="rbtDefault" runat="server" AutoPostBack="true" />
<asp:Table ID="tblSales" runat="server" />
<asp:TextBox ID="txtnDiscountID" style="display:none" runat="server" />
<asp:TextBox ID="txtTitle" style="display:none" runat="server" />
<asp:TextBox ID="txtDiscription" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtDiscount" style="display:none" runat="server" />
<asp:TextBox ID="txtProdIDlst" style="display:none" runat="server" />
<asp:Label ID="lblSaveRoomEntity" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblRegion" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:Label ID="lblBuildingActiveX" runat="server" />
<asp:Label ID="lblContent" runat="server" />
本公司下的所有项目 <asp:RadioButton ID="rbAllProject" runat="server" AutoPostBack="true" />
<asp:Button ID="Button1" runat="server" Text="确定" />
<asp:Panel ID="pnlBuildTable" runat="server" />
产品 <asp:CheckBoxList ID="cklstProduct" runat="server" AutoPostBack="true" />
<asp:Panel ID="pnlProdTable" runat="server" />
<asp:TextBox ID="txtNo" style="display:none" runat="server" />
<asp:TextBox ID="txtROP" style="display:none" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
</form>
</body>
</html>
