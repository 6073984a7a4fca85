<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCSalesFlow" %>
<asp:Label ID="lblHouseName" runat="server" />
<asp:Table ID="tblSalesFlow" runat="server" />
