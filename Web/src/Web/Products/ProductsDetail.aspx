<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Products.ProductsDetail" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<table><tr><td id="ProductImg" runat="server"></td></tr></table>
<table><tr><td id="ProductInfo" runat="server"></td></tr></table>
<asp:LinkButton ID="LinkButton1" runat="server" Text="加入购物车" OnClick="LinkButton1_Click" />
<table><tr><td id="Info" runat="server"></td></tr></table>
<table><tr><td id="Conmments" runat="server"></td></tr></table>
<asp:Panel ID="panel3" runat="server" />
用户名 <asp:TextBox ID="TextBox1" runat="server" />
密码 <asp:TextBox ID="TextBox2" TextMode="Password" runat="server" />
匿名 <asp:CheckBox ID="CheckBox1" runat="server" />
评论 <asp:TextBox ID="TextBox3" runat="server" />
<asp:Button ID="submit1" runat="server" Text="发表评论" OnClick="submit1_Click" />
</form>
</body>
</html>
