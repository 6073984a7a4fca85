<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCFoot" %>
<asp:Label ID="lblFootText" runat="server" />
<asp:Panel ID="pnlFoot" runat="server" />
