<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.Information" %>
<%@ Register TagPrefix="cc1" Namespace="web.Controls" Assembly="Community" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<cc1:head1 ID="Head1" runat="server" />
<table><tr><td id="Title" runat="server"></td></tr></table>
<table><tr><td id="ArticleDetail" runat="server"></td></tr></table>
<table><tr><td id="Content" runat="server"></td></tr></table>
<table><tr><td id="Comment" runat="server"></td></tr></table>
<asp:Panel ID="panel3" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:TextBox ID="TextBox2" runat="server" />
<asp:CheckBox ID="CheckBox1" runat="server" />
<asp:TextBox ID="TextBox3" runat="server" />
<asp:Button ID="submit1" runat="server" OnClick="submit1_Click" />
<cc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
