<%@ Page Language="C#" AutoEventWireup="true" Inherits="MoreGame" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top2 ID="Top2" runat="server" />
</form>
</body>
</html>
