<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.DeskList" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<table id="subsys"><% if (ArrConn != null) for (int i = 0; i < ArrConn.GetLength(0); i++) { %><tr><td><%= ArrConn[i, 0] %></td><td><%= ArrConn[i, 1] %></td><td><%= ArrConn[i, 2] %></td><td><%= ArrConn[i, 3] %></td><td><%= ArrConn[i, 4] %></td><td><input type="button" value="设为默认" onclick="setDefault('<%= ArrConn[i, 0] %>')" /></td></tr><% } %></table>
</form>
<script type="text/javascript">
// A row's 设为默认 makes its subsystem the account's default (AjaxPro SetDefaultSubSys); the list and top then show it.
function setDefault(id) { Web.UserDesk.DeskList.SetDefaultSubSys(id, function (r) { if (r.value == "1") { location.reload(); if (parent.topFrame) parent.topFrame.location.reload(); } }); }
</script>
</body>
</html>
