<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingEspecial_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.ParkingEspecial" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="Label1" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Image ID="imgCancel" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:LinkButton ID="ibtParking" runat="server" Text="车位信息" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="lblCustomerName2" runat="server" />
<asp:Label ID="lblDate2" runat="server" />
<asp:Label ID="lblPaymentType2" runat="server" />
<asp:Label ID="lblCurrency2" runat="server" />
<asp:Label ID="lblUnitPrice2" runat="server" />
<asp:Label ID="lblTotalPrice2" runat="server" />
<asp:Label ID="lblDiscount2" runat="server" />
<asp:Label ID="lblSales2" runat="server" />
<asp:ImageButton ID="ibtParkingOpen" runat="server" AlternateText="车位信息" />
<asp:Panel ID="pnlParking" runat="server" />
<asp:ImageButton ID="ibtToFinance" runat="server" AlternateText="财务操作" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtHouseEventID" style="display:none" runat="server" />
<asp:TextBox ID="txtParkingContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="Textbox1" style="display:none" runat="server" />
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
<asp:Label ID="lblHousePrice" runat="server" />
<asp:Label ID="lblSumPrice" runat="server" />
<asp:Label ID="lblParkingPrice" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
