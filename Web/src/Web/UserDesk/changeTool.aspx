<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.UserDesk.changeTool" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<table id="subsys"><% if (ArrConn != null) for (int i = 0; i < ArrConn.GetLength(0); i++) { %><tr><td><%= ArrConn[i, 0] %></td><td><%= ArrConn[i, 1] %></td><td><%= ArrConn[i, 2] %></td></tr><% } %></table>
</form>
</body>
</html>
