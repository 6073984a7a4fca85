<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerIntentHouse_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerIntentHouse" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdIntent" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sHouseCode" /><asp:BoundColumn DataField="sHouseType" /><asp:BoundColumn DataField="sPrecedenceLevel" /><asp:BoundColumn DataField="sRemark" /><asp:BoundColumn DataField="sSaleHouse" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlListEvents" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerRelationID" style="display:none" runat="server" />
<asp:Panel ID="pnlOprateEvents" runat="server" />
<div id="Div2" runat="server"></div>
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
优先级 <asp:TextBox ID="txtPrecedenceLevel" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:Label ID="lblSaleStatus" runat="server" />
<asp:TextBox ID="txtHouseStatus" style="display:none" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtHouseTypeCode" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
