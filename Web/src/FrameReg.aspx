<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameReg" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
</form>
</body>
</html>
