<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegFans" %>
<html>
<head><title></title>
<script type="text/javascript">
var regCodeFans = { regCodeResult: function () { location.href = 'RegFansOk.aspx'; } };
</script>
</head>
<body>
<form runat="server">
<p class="share"><%= url %></p>
<p>Email <input type="text" id="txtEmail" runat="server" /></p>
<asp:Button ID="btnReg" runat="server" Text="邀请" OnClick="btnReg_Click" />
</form>
<%= testview %>
</body>
</html>
