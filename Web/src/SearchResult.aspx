<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchResult" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="yesResultP" runat="server"><p class="total"><%= HttpUtility.HtmlEncode(query) %>: <%= total %> 个相册, <%= TotalPic %> 张照片</p></div>
<div id="noResultP" runat="server" visible="false"><p>没有找到<%= HttpUtility.HtmlEncode(query) %>的相册</p></div>
<asp:Repeater ID="rptResult" runat="server"><ItemTemplate><p class="album"><a href="AlbumShow.aspx?aid=<%# Server.UrlEncode(Common.encrypttools.Encrypt(Eval("AlbumId").ToString(), Common.encrypttools.myKey)) %>"><img src="<%# Eval("Cover") %>" /><%# Eval("AlbumName") %></a> <%# Eval("AlbumNumber") %></p></ItemTemplate></asp:Repeater>
<div class="pager"><%= pager %></div>
<div id="hotAlbum" runat="server" visible="false"><p><%= morequey %></p>
<asp:Repeater ID="hotRep" runat="server"><ItemTemplate><p class="hot"><a href="AlbumShow.aspx?aid=<%# Server.UrlEncode(Eval("caid").ToString()) %>"><img src="<%# Eval("acover") %>" /><%# Eval("aname") %></a></p></ItemTemplate></asp:Repeater></div>
<div class="hotsearch"><%= HotSearch %></div>
</form>
</body>
</html>
