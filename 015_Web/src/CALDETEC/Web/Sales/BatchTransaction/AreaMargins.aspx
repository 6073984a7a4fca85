<%@ Page Language="C#" AutoEventWireup="false" ClassName="AreaMargins_aspx" Inherits="CALDETEC.Web.Sales.BatchTransaction.AreaMargins" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblUnit" runat="server" />
<asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblSalePrice" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:TextBox ID="txtActualArea" runat="server" />
<asp:TextBox ID="txtMarginArea" runat="server" />
<asp:TextBox ID="txtMarginRatio" runat="server" />
<asp:TextBox ID="txtMarginUnitPrice" runat="server" />
<asp:TextBox ID="txtMarginMoney" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtDealer" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:DropDownList ID="ddlHouseType" runat="server" />
<asp:Label ID="lblSaleArea1" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdHouse" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="nFinishFlag" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlSaleArea" /><asp:BoundColumn DataField="dlFinishBuildArea" /><asp:BoundColumn DataField="dlMarginArea" /><asp:BoundColumn DataField="sFinishFlag" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtSaleArea" runat="server" />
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
<asp:RadioButtonList ID="rblFinishFlag" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:ImageButton ID="ibtAdd" runat="server" AlternateText="批量办理" />
<asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtSaleTotalPrice" runat="server" />
<asp:Label ID="txtClosed" runat="server" />
<asp:TextBox ID="txtBasementArea" runat="server" />
<asp:TextBox ID="txtFinishGardenArea" runat="server" />
<asp:TextBox ID="txtFinishBasementArea" runat="server" />
<asp:TextBox ID="txtGardenArea1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtAreaMargins" runat="server" AlternateText="面积补差" />
<asp:Panel ID="pnlAreaMargins" runat="server" />
</form>
</body>
</html>
