<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.top" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
<span id="defaultSubSys"><%= StrDefaultSubSysName %></span> <span id="versions"><%= StrVersions %> <%= strFileVersions %></span>
<table id="subsys"><% if (ArrConn != null) for (int i = 0; i < ArrConn.GetLength(0); i++) { %><tr><td><%= ArrConn[i, 0] %></td><td><%= ArrConn[i, 1] %></td><td><%= ArrConn[i, 2] %></td></tr><% } %></table>
</form>
</body>
</html>
