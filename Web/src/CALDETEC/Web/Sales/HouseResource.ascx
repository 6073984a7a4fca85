<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.Sales.HouseResource" %>
房号 <asp:TextBox ID="txtHouseCode" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
建筑类型 <asp:TextBox ID="txtHouseType" runat="server" />
建筑面积 <asp:TextBox ID="txtBuildArea" runat="server" />
套内面积 <asp:TextBox ID="txtUseArea" runat="server" />
公摊面积 <asp:TextBox ID="txtPublicArea" runat="server" />
花园面积 <asp:TextBox ID="txtGardenArea" runat="server" />
单价 <asp:TextBox ID="txtUnitPrice" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
