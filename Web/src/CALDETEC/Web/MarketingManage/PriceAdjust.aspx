<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceAdjust_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceAdjust" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label8" runat="server" />
项目 <asp:DropDownList ID="ddlProject" DataValueField="nProjectID" DataTextField="sProjectName" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" DataValueField="nRegionID" DataTextField="sRegionName" runat="server" AutoPostBack="true" />
分期 <asp:DropDownList ID="ddlPeriod" DataValueField="nID" DataTextField="sPeriodName" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" DataValueField="nBuildingID" DataTextField="sBuildingName" runat="server" />
价格 <asp:TextBox ID="txtPrice" runat="server" />
调价标志 <asp:CheckBox ID="chknAdjustFlag" runat="server" />
可售 <asp:CheckBox ID="chkss1" runat="server" />
保留 <asp:CheckBox ID="chkss2" runat="server" />
认证 <asp:CheckBox ID="chkss3" runat="server" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="调整价格" />
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtPrice" ValidationExpression="\d+(\.\d+)?" ErrorMessage="价格必须是数字！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdHousePrice" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sSaleStatusDesc" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlUnitPrice" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:Button ID="btnSel" runat="server" CommandName="SelectItem" Text="选中" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
产品 <asp:ListBox ID="lstProductID" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
