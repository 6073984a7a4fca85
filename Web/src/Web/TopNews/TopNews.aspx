<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.TopNews.TopNews" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<table><tr><td id="Title" runat="server"></td></tr></table>
<table><tr><td id="ArticleDetail" runat="server"></td></tr></table>
<table><tr><td id="Content" runat="server"></td></tr></table>
<table><tr><td id="Comment" runat="server"></td></tr></table>
<asp:Panel ID="panel3" runat="server" />
用户名 <asp:TextBox ID="TextBox1" runat="server" />
密码 <asp:TextBox ID="TextBox2" TextMode="Password" runat="server" />
匿名 <asp:CheckBox ID="CheckBox1" runat="server" />
评论 <asp:TextBox ID="TextBox3" runat="server" />
<asp:Button ID="submit1" runat="server" Text="发表评论" OnClick="submit1_Click" />
<uc2:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
