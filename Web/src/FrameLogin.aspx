<%@ Page Language="C#" %>
<%@ Register Src="~/WebLogin.ascx" TagName="WebLogin" TagPrefix="uc1" %>
<%-- The frames' sign-in (frame_gift, FrameDing, FrameTag send a visitor here with ?go=<their address>): the member signs in and goes on to go. --%>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:WebLogin ID="WebLogin1" runat="server" />
</form>
<% if (WebLogin1.fid != null && Request.QueryString["go"] != null) { %><script type="text/javascript">location.href = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["go"]) %>';</script><% } %>
</body>
</html>
