<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Demo.ZKBAGL" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<asp:Label ID="HospitalIDName" runat="server" />
<asp:Label ID="Versions" runat="server" />
<input type="hidden" id="hidHospitalCount" runat="server" />
<select name="drpHospitalID"></select>
<input type="text" name="ID" />
<input type="password" name="pass" />
<select name="ddl_Dept"></select>
<input type="submit" value="登录" />
<p><%: strError %></p>
</form>
</body>
</html>
