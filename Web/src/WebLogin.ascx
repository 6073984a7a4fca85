<%@ Control Language="C#" AutoEventWireup="true" Inherits="Module_WebLogin" %>
<%= msg %>
<div id="divlog" runat="server">
邮箱 <input type="text" id="userName" runat="server" />
密码 <input type="password" id="password" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登录" OnClick="ImageButton1_Click" />
</div>
<div id="dstate" runat="server"><a href="my_space.aspx"><%= nickname %></a> <a href="LoginOut.aspx">[登出]</a></div>
