<%@ Page Language="C#" AutoEventWireup="true" Inherits="mm_Space" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<asp:Repeater ID="rptList" runat="server"><ItemTemplate><div class="space"><a href="my_space.aspx?uid=<%# Eval("fid") %>"><img src="<%# Eval("acover") %>" /><%# str(Eval("nickname")) %></a> <%# Eval(cha) %></div></ItemTemplate></asp:Repeater>
<div class="pager"><%= divPageNum %></div>
</form>
</body>
</html>
