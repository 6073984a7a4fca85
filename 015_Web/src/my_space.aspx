<%@ Page Language="C#" AutoEventWireup="true" Inherits="my_space" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title>
<script type="text/javascript">
// The space's own administration: each call goes to AjaxUser.aspx, which answers {'error':..,'msg':..}.
function post(data) {
    var x = new XMLHttpRequest();
    x.open('POST', 'AjaxUser.aspx', false);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.send(data);
    var m = /'msg':'([^']*)'/.exec(x.responseText);
    alert(m ? m[1] : x.responseText);
    location.reload();
}
function showUpFile() { var n = prompt('相册名称'); if (n) post('t=addalbum&aname=' + encodeURIComponent(n)); }
function saveAlbumName(aid) { post('t=upaname&aid=' + aid + '&aname=' + encodeURIComponent(document.getElementById('a_' + aid).value)); }
function deleteAlbum(aid) { if (confirm('删除相册?')) post('t=dalbum&aid=' + aid); }
function beginEdit(uid) { var n = prompt('昵称', document.getElementById('nickname').innerHTML); if (n) post('t=upuser&member_id=' + uid + '&nickname=' + encodeURIComponent(n)); }
function showPwd(a) { var o = prompt('旧密码'), n = prompt('新密码'); if (o && n) post('t=uppwd&opwd=' + encodeURIComponent(o) + '&npwd=' + encodeURIComponent(n)); }
function actGift(fid) { location.href = 'frame_gift.aspx?fid=' + fid; }
</script>
</head>
<body>
<form runat="server">
<uc1:Module_Top2 ID="Top2_1" runat="server" />
<ul class="mminfo"><%= mmInfoShow %></ul>
<p class="tabs"><a class="<%= c3 %>" href="my_space.aspx?uid=<%= uid %>&type=3">相册</a> <a class="<%= c1 %>" href="my_space.aspx?uid=<%= uid %>&type=1">收藏</a> <a class="<%= c2 %>" href="my_space.aspx?uid=<%= uid %>&type=2">礼物</a></p>
<% if (CanAdmin && type == "3") { %><a href="javascript:void(0);" onclick="showUpFile();">新增相册</a><% } %>
<%= EmptyInfo %>
<asp:Repeater ID="rptMyAlbum" runat="server"><ItemTemplate><div class="album"><a href="<%# GetAlbumUrl(Common.encrypttools.Encrypt(Eval("AlbumId").ToString(), Common.encrypttools.myKey), Eval("UserIdx"), Eval("AlbumId")) %>"><img src="<%# Eval("Cover") %>" /></a><%# GetAdminDiv(Eval("AlbumId"), Eval("UserIdx"), Eval("AlbumName")) %><span class="anum"><%# Eval("AlbumNumber") %></span></div></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptList" runat="server"><ItemTemplate><div class="fav"><img src="<%# Eval("acover") %>" /><p><%# Eval("aname") %></p><p><%# str(Eval("nickName")) %></p></div></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptAlbumPic" runat="server"><ItemTemplate><div class="pic"><img src="<%# Eval("SmallPicUrl") %>" /><p><%# Eval("PicDesc") %></p></div></ItemTemplate></asp:Repeater>
<%= innerDIV %>
<div class="pager"><%= divPageNum %></div>
</form>
<% if (CanAdmin && albumId > 0) { %>
<form method="post" action="uploadify.aspx" enctype="multipart/form-data">
<input type="hidden" name="mid" value="<%= member_id %>" /><input type="hidden" name="aid" value="<%= albumId %>" />
照片 <input type="file" name="Filedata" /><input type="submit" value="上传" />
</form>
<% } %>
</body>
</html>
