<%@ Page Language="C#" AutoEventWireup="false" ClassName="AreaMargins_aspx" Inherits="CALDETEC.Web.Sales.BatchTransaction.AreaMargins" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblUnit" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblSalePrice" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
实测面积 <asp:TextBox ID="txtActualArea" runat="server" />
面积差 <asp:TextBox ID="txtMarginArea" runat="server" />
面积差比例 <asp:TextBox ID="txtMarginRatio" runat="server" />
补差单价 <asp:TextBox ID="txtMarginUnitPrice" runat="server" />
补差金额 <asp:TextBox ID="txtMarginMoney" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
经办人 <asp:TextBox ID="txtDealer" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
户型 <asp:DropDownList ID="ddlHouseType" runat="server" />
<asp:Label ID="lblSaleArea1" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdHouse" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="nFinishFlag" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlSaleArea" /><asp:BoundColumn DataField="dlFinishBuildArea" /><asp:BoundColumn DataField="dlMarginArea" /><asp:BoundColumn DataField="sFinishFlag" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
面积 <asp:TextBox ID="txtSaleArea" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
<asp:Label ID="lblMorgatPrecent" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblPaymentName" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblContractCode" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Panel ID="pnlHouseData" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="Label2" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblDiscount" runat="server" />
<asp:Image ID="Image5" runat="server" />
完成情况 <asp:RadioButtonList ID="rblFinishFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtAdd" runat="server" AlternateText="批量办理" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:Label ID="Label1" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrice" runat="server" />
<asp:Label ID="txtClosed" runat="server" />
地下室面积 <asp:TextBox ID="txtBasementArea" runat="server" />
竣工花园面积 <asp:TextBox ID="txtFinishGardenArea" runat="server" />
竣工地下室面积 <asp:TextBox ID="txtFinishBasementArea" runat="server" />
花园面积 <asp:TextBox ID="txtGardenArea1" runat="server" />
<asp:Image ID="Image1" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtAreaMargins" runat="server" AlternateText="面积补差" />
<asp:Panel ID="pnlAreaMargins" runat="server" />
</form>
</body>
</html>
