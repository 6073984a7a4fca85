<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.UndealBook" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("BookId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="CustomerName" />
<asp:BoundColumn DataField="GoodsName" />
<asp:BoundColumn DataField="Number" />
<asp:BoundColumn DataField="Price" />
<asp:BoundColumn DataField="BookDate" />
<asp:ButtonColumn CommandName="Update" Text="处理" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
