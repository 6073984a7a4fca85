<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.CustomerInfo.UCSelectIntentHouse" %>
<asp:Label ID="lblActiveX" runat="server" />
<asp:Label ID="lblHouseInfo" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
