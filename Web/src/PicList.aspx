<%@ Page Language="C#" AutoEventWireup="true" Inherits="appqq_PicList" %>
<html>
<head><title></title></head>
<body>
<%= msg %>
<form runat="server">
<div class="pic"><%= strpic %></div>
<div class="mminfo"><%= MMinfo %></div>
<asp:Button ID="btnpre" runat="server" Text="上一张" OnClick="btnpre_Click" />
<asp:Button ID="btnnext" runat="server" Text="下一张" OnClick="btnnext_Click" />
<p><a href="<%= preurl %>"><img src="<%= preAlbumCover %>" />上一个相册</a> <a href="<%= nexturl %>"><img src="<%= nextAlbumCover %>" />下一个相册</a></p>
</form>
</body>
</html>
