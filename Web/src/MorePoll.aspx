<%@ Page Language="C#" AutoEventWireup="true" Inherits="MorePoll" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top2 ID="Top1" runat="server" />
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p class="polled"><a href="GirlShow.aspx?fid=<%# Eval("fid") %>"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("nickname"))) %></a> <%# Eval("countPoll") %></p></ItemTemplate></asp:Repeater>
<div class="pager"><%= divPageNum %></div>
</form>
</body>
</html>
