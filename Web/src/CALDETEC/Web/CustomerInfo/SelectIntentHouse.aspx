<%@ Page Language="C#" AutoEventWireup="false" ClassName="SelectIntentHouse_aspx" Inherits="CALDETEC.Web.CustomerInfo.SelectIntentHouse" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseInfo" runat="server" />
<asp:Label ID="lblActiveX" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
</form>
</body>
</html>
