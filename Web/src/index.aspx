<%@ Page Language="C#" AutoEventWireup="true" Inherits="appqq_index" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Repeater ID="rptList" runat="server"><ItemTemplate><p class="album"><a href="PicList.aspx?aid=<%# Eval("aid") %>"><img src="<%# Eval("acover") %>" /><%# Eval("aname") %></a> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("nickname"))) %></p></ItemTemplate></asp:Repeater>
<%= divPageNum %>
</form>
</body>
</html>
