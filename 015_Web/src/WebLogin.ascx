<%@ Control Language="C#" AutoEventWireup="true" Inherits="Module_WebLogin" %>
<input type="text" id="userName" runat="server" />
<input type="password" id="password" runat="server" />
<div id="divlog" runat="server"></div>
<div id="dstate" runat="server"></div>
<asp:ImageButton ID="ImageButton1" runat="server" OnClick="ImageButton1_Click" />
