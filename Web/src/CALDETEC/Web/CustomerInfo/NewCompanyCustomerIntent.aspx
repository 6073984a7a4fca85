<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewCompanyCustomerIntent_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewCompanyCustomerIntent" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdIntent" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="HouseID" /><asp:BoundColumn DataField="HouseCode" /><asp:BoundColumn DataField="HouseType" /><asp:BoundColumn DataField="PrecedenceLevel" /><asp:BoundColumn DataField="SaleStatusName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lblIntentFrame" runat="server" />
<asp:Label ID="lblSaleStatus" runat="server" />
<uc1:UCButtonList ID="myIntentUCButtonList" runat="server" />
<asp:Panel ID="pnlIntent" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseStatus" style="display:none" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtHouseTypeCode" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
优先级 <asp:TextBox ID="txtPrecedenceLevel" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
</form>
</body>
</html>
