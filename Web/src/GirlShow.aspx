<%@ Page Language="C#" AutoEventWireup="true" Inherits="GirlShow" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title><%= meta %>
<script type="text/javascript">
// The member's albums (Ajax_Album.aspx, 8 a page) and the comments on her space (Ajax_Comment.aspx), fetched by the page.
function get(url) { var x = new XMLHttpRequest(); x.open('GET', url, false); x.send(); return x.responseText; }
function albums(page) {
    var list = JSON.parse(get('Ajax_Album.aspx?t=2&fid=<%= fid %>&pageindex=' + page)), html = '';
    for (var i = 0; i < list.length; i++) html += '<a href="AlbumShow.aspx?aid=' + encodeURIComponent(list[i].caid) + '"><img src="' + list[i].acover + '" />' + list[i].aname + '(' + list[i].anum + ')</a> ';
    document.getElementById('albums').innerHTML = html;
}
function comments(page) { document.getElementById('comments').innerHTML = get('Ajax_Comment.aspx?op=2&fid=<%= fid %>&index=' + page); }
function comment() {
    var x = new XMLHttpRequest(), s = document.getElementById('cbsecret1');
    x.open('POST', 'Ajax_Comment.aspx', false);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.send('op=1&fid=<%= fid %>&content=' + encodeURIComponent(document.getElementById('content').value));
    alert(x.responseText.substring(1));
    comments(0);
}
window.onload = function () { albums(0); comments(0); };
</script>
</head>
<body>
<form id="form1" runat="server">
<uc1:Module_Top2 ID="Top1" runat="server" />
<div class="head"><img src="<%= headpic %>" /><b><%= HttpUtility.HtmlEncode(nickname) %></b> <%= originalUrl %> 火点 <%= firenum %> 浏览 <%= viewnum %></div>
<ul class="info"><%= someonesInfo %></ul>
<div id="albums"></div><p class="pages"><%= pagecount %></p>
<asp:Repeater ID="rptNovelty" runat="server"><ItemTemplate><a href="AlbumShow.aspx?aid=<%# Server.UrlEncode(Eval("caid").ToString()) %>"><img src="<%# Eval("purl") %>" /></a></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptNovelty2" runat="server"><ItemTemplate><a href="AlbumShow.aspx?aid=<%# Server.UrlEncode(Eval("caid").ToString()) %>"><img src="<%# Eval("purl") %>" /></a></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptSomeonesGift" runat="server"><ItemTemplate><p class="gift"><img src="<%# Eval("GiftImg") %>" /><%# Eval("GiftName") %></p></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptOwnermid" runat="server"><ItemTemplate><p class="notice"><%# Eval("info") %> <%# Eval("addtime") %></p></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptOwnerright" runat="server"><ItemTemplate><p class="newpics"><%# Eval("addtime") %></p></ItemTemplate></asp:Repeater>
<asp:TextBox ID="txtFID" runat="server" style="display:none" />
<div class="rank"><%= rankHtml %></div>
</form>
<div id="comments"></div>
评论 <textarea id="content"></textarea><%= secret1 %><button onclick="comment();">留言</button>
<p><a href="frame_gift.aspx?fid=<%= fid %>">送礼</a> <a href="FrameShare.aspx?id=<%= fid %>">分享</a></p>
</body>
</html>
