<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Demo.ZKSSMZ" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<asp:Label ID="HospitalIDName" runat="server" />
<asp:Label ID="Versions" runat="server" />
<input type="hidden" id="hidHospitalCount" runat="server" />
所属医院 <select name="drpHospitalID"></select>
用户名 <input type="text" name="ID" />
密码 <input type="password" name="pass" />
科室 <select name="ddl_Dept"></select>
<input type="submit" value="登录" />
<p><%: strError %></p>
</form>
<script type="text/javascript" src="../zksignin.js"></script>
</body>
</html>
