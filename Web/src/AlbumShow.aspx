<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlbumShow" %>
<html>
<head><title></title>
<script type="text/javascript">
// The album's pictures, counters and tags come from this page itself (posts with m=...); opening it counts a view.
function ask(m) {
    var x = new XMLHttpRequest();
    x.open('POST', 'AlbumShow.aspx?aid=' + encodeURIComponent('<%= said %>'), false);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.send(m ? 'm=' + m : 'pics=1');
    return x.responseText;
}
window.onload = function () {
    ask('addView');
    var pics = JSON.parse(ask(null)).pics, html = '';
    for (var i = 0; i < pics.length; i++) html += '<img src="' + pics[i][0] + '" />';
    document.getElementById('pics').innerHTML = html;
    var info = JSON.parse(ask('info'));
    document.getElementById('info').innerHTML = info.uname + ' ' + info.aname + ' 顶' + info.ding + ' 收藏' + info.fav + ' 浏览' + info.view + ' 礼物' + info.gift;
    document.getElementById('tags').innerHTML = JSON.parse(ask('tag')).tags;
};
</script>
</head>
<body>
<div id="info"></div>
<div id="pics"></div>
<div id="tags"></div>
<p><a href="FrameDing.aspx?op=1&aid=<%= Server.UrlEncode(said) %>">顶</a> <a href="FrameDing.aspx?op=2&aid=<%= Server.UrlEncode(said) %>">收藏</a> <a href="FrameTag.aspx?aid=<%= Server.UrlEncode(said) %>">标签</a> <a href="FrameShare.aspx?aid=<%= Server.UrlEncode(said) %>">分享</a></p>
</body>
</html>
