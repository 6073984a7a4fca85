<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleManage_aspx" Inherits="Web.MyHomePage.SaleManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblReceiveCalll" runat="server" />
<asp:Label ID="lblReceiveVisit" runat="server" />
<asp:Label ID="lblAddCustomer" runat="server" />
<asp:Label ID="lblBigSubscribe" runat="server" />
<asp:Label ID="lblSubscribeNum" runat="server" />
<asp:Label ID="lblPjtBigSubscribe" runat="server" />
<asp:Label ID="lblPjtSubscribe" runat="server" />
<asp:Label ID="lblPjtSubscribeMoney" runat="server" />
<asp:Label ID="lblSubscribeMoney" runat="server" />
<asp:LinkButton ID="LnkBtnPromote" runat="server" />
<asp:LinkButton ID="LnkBtnSupervise" runat="server" />
<asp:LinkButton ID="LnkBtnPress" runat="server" />
<div id="Div1" runat="server"></div>
<asp:DataGrid ID="dgdPublicInfo" runat="server" />
<asp:LinkButton ID="LnkBtnAction" runat="server" />
<asp:LinkButton ID="LnkBtnCollaboration" runat="server" />
<asp:LinkButton ID="LnkBtnMarkingAction" runat="server" />
<asp:LinkButton ID="LnkBtnReceiveSum" runat="server" Text="接待客户" />
<asp:LinkButton ID="LnkBtnSaleSum" runat="server" Text="销售绩效" />
<asp:LinkButton ID="LnkProjectSum" runat="server" Text="销售业绩" />
<asp:TextBox ID="txtSelectIndex" style="display:none" runat="server" />
<asp:LinkButton ID="LnkBtnSaleDetail" runat="server" Text="销售明细" />
</form>
</body>
</html>
