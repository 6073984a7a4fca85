<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchWordDocPrint_aspx" Inherits="CALDETEC.Web.Sales.BatchTransaction.BatchWordDocPrint" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblOppr" runat="server" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" DataValueField="nProjectID" DataTextField="sProjectName" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" DataValueField="nRegionID" DataTextField="sRegionName" />
<asp:Label ID="lblPeriod" runat="server" />
分期 <asp:DropDownList ID="ddlPeriod" runat="server" AutoPostBack="true" DataValueField="nID" DataTextField="sPeriodName" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" DataValueField="nBuildingID" DataTextField="sBuildingName" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="ibtSelRoom" runat="server" AlternateText="选择房间" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData1" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:ButtonColumn CommandName="Select" DataTextField="sHouseName" /><asp:BoundColumn DataField="sAllCustomerName" /><asp:BoundColumn DataField="sItemName" /></Columns></asp:DataGrid>
<asp:Panel ID="Panel1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ibtSale" runat="server" AlternateText="销售信息" />
<asp:DataGrid ID="dgdH2C" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="lblContractCode" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblPaymentName" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblMorgatPrecent" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:ListBox ID="lstCust" style="display:none" runat="server" />
客户名称 <asp:TextBox ID="txtName" runat="server" />
文档类型 <asp:DropDownList ID="ddlDocType" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:Label ID="Label3" runat="server" />
业务操作 <asp:DropDownList ID="ddlSystemOperate" runat="server"><asp:ListItem Value="10">入住通知</asp:ListItem><asp:ListItem Value="11">办理入住</asp:ListItem><asp:ListItem Value="12">面积补差</asp:ListItem><asp:ListItem Value="20">合同备案</asp:ListItem><asp:ListItem Value="24">公证</asp:ListItem><asp:ListItem Value="102">代收费</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label2" runat="server" />
完成情况 <asp:RadioButtonList ID="rbgCondt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtDataObjectID" style="display:none" runat="server" />
<asp:DropDownList ID="ddlDocType1" style="display:none" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
