<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head><title></title></head>
<body>
<%= msg %>
<form runat="server">
<div id="divlog" runat="server">
邮箱 <input type="text" id="userName" runat="server" />
密码 <input type="password" id="password" runat="server" />
<asp:ImageButton ID="ImageButton" runat="server" AlternateText="登录" OnClick="ImageButton_Click" />
</div>
<div id="dstate" runat="server"><a href="my_space.aspx"><%= nickname %></a> <a href="LoginOut.aspx">LoginOut</a></div>
<asp:Repeater ID="rptView" runat="server"><ItemTemplate><a href="<%# Eval("linkurl") %>"><img src="<%# Eval("picurl") %>" alt="<%# Eval("title") %>" /></a></ItemTemplate></asp:Repeater>
<asp:Repeater ID="vipRep" runat="server"><ItemTemplate><p class="hotuser"><a href="my_space.aspx?uid=<%# Eval("Fid") %>"><img src="<%# Eval("UserHeadPic") %>" /><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("NickName"))) %></a></p></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptFreshAlbum" runat="server"><ItemTemplate><p class="hotalbum"><img src="<%# Eval("acover") %>" /><%# Eval("aname") %> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("nickname"))) %></p></ItemTemplate></asp:Repeater>
<%= mmfirst %>
<p>TodayPics: <%= TodayPics %></p>
</form>
</body>
</html>
