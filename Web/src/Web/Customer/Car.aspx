<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.customer.Car" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="id" runat="server" Text='<%# Eval("Id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="GoodsName" />
<asp:BoundColumn DataField="Price" />
<asp:TemplateColumn><ItemTemplate>数量 <asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("Number") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Total" />
<asp:ButtonColumn CommandName="Update" Text="修改" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
</Columns>
</asp:DataGrid>
<table><tr><td id="totalPrice" runat="server"></td></tr></table>
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="继续购物" />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="清空购物车" />
<asp:ImageButton ID="ImageButton5" runat="server" AlternateText="购买" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">购物车中没有商品</asp:Panel>
</form>
</body>
</html>
