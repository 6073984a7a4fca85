<%@ Page Language="C#" AutoEventWireup="false" ClassName="OperatorMain_aspx" Inherits="CALDETEC.Web.Include.OperatorMain" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHead.ascx" TagName="UCHead" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblShowIframe" runat="server" />
<asp:HyperLink ID="HyperLinkClose" runat="server" Text="关闭" />
<div id="Div1" runat="server"></div>
<uc1:UCHead ID="UCHead1" runat="server" />
</form>
</body>
</html>
