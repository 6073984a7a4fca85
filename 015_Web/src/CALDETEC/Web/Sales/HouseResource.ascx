<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.Sales.HouseResource" %>
<asp:TextBox ID="txtHouseCode" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:TextBox ID="txtBuildArea" runat="server" />
<asp:TextBox ID="txtUseArea" runat="server" />
<asp:TextBox ID="txtPublicArea" runat="server" />
<asp:TextBox ID="txtGardenArea" runat="server" />
<asp:TextBox ID="txtUnitPrice" runat="server" />
<asp:TextBox ID="txtTotalPrices" runat="server" />
