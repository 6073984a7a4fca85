<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.OpportunityGroupControl" %>
<asp:Panel ID="Panel1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" />
