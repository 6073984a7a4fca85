<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Sales.UCSelectHouse" %>
<asp:Label ID="lblActiveX" runat="server" />
<asp:Label ID="lblHouseInfo" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
