<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Search" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<select id="ddlType" runat="server"></select>
<select id="ddlChar" runat="server"></select>
<select id="ddlJob" runat="server"></select>
<select id="ddlPro1" runat="server"></select>
<select id="ddlPro2" runat="server"></select>
</form>
</body>
</html>
