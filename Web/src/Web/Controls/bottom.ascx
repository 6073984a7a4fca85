<%@ Control Language="C#" AutoEventWireup="true" Inherits="web.Controls.bottom" %>
<div class="bottom">Copyright &copy; 网上商城</div>
