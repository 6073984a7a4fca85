<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.PrintModel" %>
<%@ Register Src="~/Web/UserCtrl/TitleTool.ascx" TagName="TitleTool" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:TitleTool ID="TitleTool1" runat="server" />
费别 <select name="FeeType"><%= strFeeType %></select>
</form>
</body>
</html>
