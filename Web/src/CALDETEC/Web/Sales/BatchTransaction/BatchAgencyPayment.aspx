<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchAgencyPayment_aspx" Inherits="CALDETEC.Web.Sales.BatchTransaction.BatchAgencyPayment" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
户型 <asp:DropDownList ID="ddlHouseType" runat="server" />
<asp:Label ID="lblSaleArea1" runat="server" />
面积 <asp:TextBox ID="txtSaleArea" runat="server" />
<asp:Label ID="Label1" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
完成情况 <asp:RadioButtonList ID="rblFinishFlag" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">未转出</asp:ListItem><asp:ListItem Value="1">已转出</asp:ListItem></asp:RadioButtonList>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:Image ID="Image2" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdHouse" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="nPaymentID" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sFinishFlag" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="sReceiptCode" /></Columns></asp:DataGrid>
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtClosed" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Panel ID="pnlHouseData" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:DataGrid ID="dgdH2C" runat="server" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Label ID="lblContractCode" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblPaymentName" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblMorgatPrecent" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:Image ID="Image5" runat="server" />
完成日期 <asp:TextBox ID="txtFinishDate" runat="server" />
<asp:ImageButton ID="ibtAdd" runat="server" AlternateText="批量办理" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
代收费项目 <asp:DropDownList ID="ddlPaymentTypeItem" runat="server" />
经办人 <asp:DropDownList ID="ddlSaleActor" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
确认人 <asp:TextBox ID="txtConfirmBy" runat="server" />
原因 <asp:TextBox ID="txtReason" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
