<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.OpportunityGroupControl" %>
<asp:Panel ID="Panel1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" DataTextField="机会组" /><asp:BoundColumn DataField="描述" /><asp:BoundColumn DataField="促销行动" /><asp:BoundColumn DataField="完成期限" /><asp:BoundColumn DataField="机会组1" /><asp:BoundColumn DataField="描述1" /><asp:BoundColumn DataField="促销行动1" /><asp:BoundColumn DataField="完成期限1" /></Columns></asp:DataGrid>
