<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseCancel_aspx" Inherits="Web.Sales.SalesSpecial.HouseCancel" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="Label1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="ImgBtnOk" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ImgBtnCancel" runat="server" AlternateText="取消" />
<asp:Panel ID="pnlCanleSubmit" runat="server" />
<asp:Image ID="imgCancel" runat="server" />
<asp:LinkButton ID="lbtCancel" runat="server" Text="撤销信息" />
<asp:ImageButton ID="ibtCancelOpen" runat="server" AlternateText="撤销信息" />
<asp:Label ID="lblSales" runat="server" />
</form>
</body>
</html>
