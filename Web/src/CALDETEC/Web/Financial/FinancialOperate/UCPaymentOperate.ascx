<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Financial.FinancialOperate.UCPaymentOperate" %>
<asp:DataGrid ID="dgdList" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label14" runat="server" />
全部未收金额 <asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
尾款 <asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblLastFee" runat="server" />
其他款合计 <asp:TextBox ID="txtOtherTotal" runat="server" />
<asp:Label ID="lblOtherTotal" runat="server" />
全部已收金额 <asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
其他未收款 <asp:TextBox ID="txtOtherNoget" runat="server" />
<asp:Label ID="lblOtherNoget" runat="server" />
未收房款 <asp:TextBox ID="txtNoget" runat="server" />
<asp:Label ID="lblNoget" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
付款方式 <asp:TextBox ID="txtPaymentTemplete" runat="server" />
<asp:Label ID="lblPaymentTemplete" runat="server" />
已付款合计 <asp:TextBox ID="txtTotalPaid" runat="server" />
<asp:Label ID="lblTotalPaid" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
房间 <asp:TextBox ID="txtHouseAllName" runat="server" />
<asp:Label ID="lblHouseAllName" runat="server" />
<div id="Div1" runat="server"></div>
