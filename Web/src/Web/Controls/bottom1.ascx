<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Controls.bottom1" %>
<div class="bottom">Copyright &copy; 网上商城</div>
