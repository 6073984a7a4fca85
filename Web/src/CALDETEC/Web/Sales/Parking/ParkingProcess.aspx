<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingProcess_aspx" Inherits="CALDETEC.Web.Sales.Parking.ParkingProcess" %>
<%@ Register Src="~/CALDETEC/Web/Sales/Parking/ParkingFlow.ascx" TagName="ParkingFlow" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblShowIframe" runat="server" />
<asp:Panel ID="pnlProcessData" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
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
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:Label ID="txtParkingCode" runat="server" />
<asp:Label ID="txtParkingType" runat="server" />
<asp:Label ID="txtCurrency" runat="server" />
<asp:Label ID="txtArea" runat="server" />
<asp:ImageButton ID="ibtParkingOpen" runat="server" AlternateText="车位信息" />
<asp:Panel ID="pnlParkingData" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblMorgatPrecent" runat="server" />
<uc1:ParkingFlow ID="UCSalesFlow1" runat="server" />
</form>
</body>
</html>
