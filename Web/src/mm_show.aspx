<%@ Page Language="C#" AutoEventWireup="true" Inherits="mm_show" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<ul class="tops"><li><a class="<%= topStyle1 %>" href="mm_show.aspx?top=1">最新</a></li><li><a class="<%= topStyle2 %>" href="mm_show.aspx?top=2">火点</a></li><li><a class="<%= topStyle3 %>" href="mm_show.aspx?top=3">浏览</a></li></ul>
<ul class="order"><%= order %></ul>
<asp:Repeater ID="rptList" runat="server"><ItemTemplate><div class="space"><a href="my_space.aspx?uid=<%# Eval("fid") %>"><img src="<%# Eval("acover") %>" /><%# str(Eval("nickname")) %></a> <%# show %><%# Eval(cha) %></div></ItemTemplate></asp:Repeater>
<div class="pager"><%= divPageNum %></div>
</form>
</body>
</html>
