<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Login" %>
<%-- The HIS sign-in: zksignin and the Demo sign-in pages hand their form over here (Server.Transfer to UserDesk/login.aspx). --%>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hidSource" runat="server" />
<asp:HiddenField ID="hidAccountFlag" runat="server" />
<asp:HiddenField ID="hidMutiWindows" runat="server" />
<asp:HiddenField ID="hidModeWindows" runat="server" />
<asp:HiddenField ID="hidRootURL" runat="server" />
<asp:HiddenField ID="hidUrlFilePath" runat="server" />
</form>
<script type="text/javascript">
// Signed in: on to the desk (hidUrlFilePath, under Web/).
var url = document.getElementById("hidUrlFilePath").value;
if (url) location.replace("<%= ResolveUrl("~/Web/") %>" + url);
</script>
</body>
</html>
