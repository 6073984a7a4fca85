<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.PrintModel" %>
<%@ Register TagPrefix="cc1" Namespace="Web.UserCtrl" Assembly="Community" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<cc1:TitleTool ID="TitleTool1" runat="server" />
</form>
</body>
</html>
