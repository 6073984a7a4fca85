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
function showBox(a) { var b = a.parentNode.getElementsByClassName('bj_box')[0]; b.style.display = b.style.display == 'none' ? 'block' : 'none'; }
// A picture made the cover or head picture is cut out of it whole (x, y, w, h: the picture's own size).
function setCover(aid, u, w, h) { post('t=upcover&aid=' + aid + '&u=' + encodeURIComponent(u) + '&x=0&y=0&w=' + w + '&h=' + h); }
function setHead(u, w, h) { post('t=uphead&u=' + encodeURIComponent(u) + '&x=0&y=0&w=' + w + '&h=' + h); }
function deletePic(pid, aid) { if (confirm('删除照片?')) post('t=depic&pid=' + pid + '&aid=' + aid); }
function beginEdit(uid) { var n = prompt('昵称', document.getElementById('nickname').innerHTML); if (n) post('t=upuser&member_id=' + uid + '&nickname=' + encodeURIComponent(n)); }
function showPwd(a) { var o = prompt('旧密码'), n = prompt('新密码'); if (o && n) post('t=uppwd&opwd=' + encodeURIComponent(o) + '&npwd=' + encodeURIComponent(n)); }
function actGift(fid) { location.href = 'frame_gift.aspx?fid=' + fid; }
</script>
</head>
<body>
<%-- Nothing here posts back (the code reads only the query string): the album box's 保存修改, a button the code writes, would submit the form after its call and show the old names. --%>
<form runat="server" onsubmit="return false;">
<uc1:Module_Top2 ID="Top2_1" runat="server" />
<ul class="mminfo"><%= mmInfoShow %></ul>
<p class="tabs"><a class="<%= c3 %>" href="my_space.aspx?uid=<%= uid %>&type=3">相册</a> <a class="<%= c1 %>" href="my_space.aspx?uid=<%= uid %>&type=1">收藏</a> <a class="<%= c2 %>" href="my_space.aspx?uid=<%= uid %>&type=2">礼物</a></p>
<% if (CanAdmin && type == "3") { %><a href="javascript:void(0);" onclick="showUpFile();">新增相册</a><% } %>
<%= EmptyInfo %>
<asp:Repeater ID="rptMyAlbum" runat="server"><ItemTemplate><div class="album"><a href="<%# GetAlbumUrl(Common.encrypttools.Encrypt(Eval("AlbumId").ToString(), Common.encrypttools.myKey), Eval("UserIdx"), Eval("AlbumId")) %>"><img src="<%# Eval("Cover") %>" onerror="this.src='common/images/defaultpicMM.jpg'" /></a><%# GetAdminDiv(Eval("AlbumId"), Eval("UserIdx"), Eval("AlbumName")) %><% if (CanAdmin) { %><a href="javascript:void(0);" onclick="showBox(this);">管理相册</a> <% } %><span class="anum"><%# Eval("AlbumNumber") %></span></div></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptList" runat="server"><ItemTemplate><div class="fav"><img src="<%# Eval("acover") %>" /><p><%# Eval("aname") %></p><p><%# str(Eval("nickName")) %></p></div></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptAlbumPic" runat="server"><ItemTemplate><div class="pic"><img src="<%# Eval("SmallPicUrl") %>" /><p><%# Eval("PicDesc") %></p><% if (CanAdmin) { %><a href="javascript:void(0);" onclick="setCover(<%# Eval("AlbumId") %>, '<%# Eval("PicUrl") %>', <%# Eval("Width") %>, <%# Eval("Height") %>);">设为封面</a> <a href="javascript:void(0);" onclick="setHead('<%# Eval("PicUrl") %>', <%# Eval("Width") %>, <%# Eval("Height") %>);">设为头像</a> <a href="javascript:void(0);" onclick="deletePic(<%# Eval("PicId") %>, <%# Eval("AlbumId") %>);">删除</a><% } %></div></ItemTemplate></asp:Repeater>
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
