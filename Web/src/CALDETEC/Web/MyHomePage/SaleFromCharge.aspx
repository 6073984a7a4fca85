<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleFromCharge_aspx" Inherits="Web.MyHomePage.SaleFromCharge" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdPublicInfo" runat="server" />
<asp:LinkButton ID="LnkBtnMarkingAction" runat="server" />
<asp:LinkButton ID="LnkBtnCollaboration" runat="server" />
<asp:LinkButton ID="LnkBtnAction" runat="server" />
<asp:LinkButton ID="LnkBtnSupervise" runat="server" />
<asp:LinkButton ID="LnkBtnPress" runat="server" />
<asp:LinkButton ID="LnkBtnPromote" runat="server" />
<asp:LinkButton ID="LnkProjectSum" runat="server" Text="销售业绩" />
<asp:Label ID="lblPjtSubscribeMoney" runat="server" />
<asp:Label ID="lblPjtSubscribe" runat="server" />
<asp:Label ID="lblPjtBigSubscribe" runat="server" />
<asp:LinkButton ID="LnkBtnSaleDetail" runat="server" Text="销售明细" />
<asp:LinkButton ID="LnkBtnSaleSum" runat="server" Text="销售绩效" />
<asp:Label ID="lblSubscribeMoney" runat="server" />
<asp:Label ID="lblSubscribeNum" runat="server" />
<asp:Label ID="lblBigSubscribe" runat="server" />
<asp:LinkButton ID="LnkBtnReceiveSum" runat="server" Text="接待客户" />
<asp:Label ID="lblAddCustomer" runat="server" />
<asp:Label ID="lblReceiveVisit" runat="server" />
<asp:Label ID="lblReceiveCalll" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtSelectIndex" style="display:none" runat="server" />
</form>
</body>
</html>
