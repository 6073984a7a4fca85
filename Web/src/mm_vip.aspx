<%@ Page Language="C#" AutoEventWireup="true" Inherits="mm_vip" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<asp:Repeater ID="vipRep" runat="server"><ItemTemplate><div class="vip"><a href="my_space.aspx?uid=<%# Eval("Fid") %>"><img src="<%# Eval("UserHeadPic") %>" /><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("NickName"))) %></a> <%# Eval("FireNums") %></div></ItemTemplate></asp:Repeater>
<div class="pager"><%= divPageNum %></div>
</form>
</body>
</html>
