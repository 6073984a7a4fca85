<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Financial.FinancialOperate.UCPaymentOperate" %>
<asp:DataGrid ID="dgdList" runat="server" />
<asp:TextBox ID="txtCompanyID" runat="server" />
<div id="Div2" runat="server"></div>
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
<asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblLastFee" runat="server" />
<asp:TextBox ID="txtOtherTotal" runat="server" />
<asp:Label ID="lblOtherTotal" runat="server" />
<asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
<asp:TextBox ID="txtOtherNoget" runat="server" />
<asp:Label ID="lblOtherNoget" runat="server" />
<asp:TextBox ID="txtNoget" runat="server" />
<asp:Label ID="lblNoget" runat="server" />
<asp:TextBox ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
<asp:TextBox ID="txtPaymentTemplete" runat="server" />
<asp:Label ID="lblPaymentTemplete" runat="server" />
<asp:TextBox ID="txtTotalPaid" runat="server" />
<asp:Label ID="lblTotalPaid" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:TextBox ID="txtHouseAllName" runat="server" />
<asp:Label ID="lblHouseAllName" runat="server" />
<div id="Div1" runat="server"></div>
