<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.CheckVersion" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<table id="tab_web"><%= strWebTab %></table>
<table id="tab_db"><%= strDBTab %></table>
<table id="tab_client"><%= strClientTab %></table>
<table id="tab_zkscm"><%= strZKSCMTab %></table>
</form>
</body>
</html>
