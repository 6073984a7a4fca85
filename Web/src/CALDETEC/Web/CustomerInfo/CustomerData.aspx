<%@ Page Language="C#" AutoEventWireup="false" ClassName="frmCustomerData_aspx" Inherits="CALDETEC.Web.CustomerInfo.frmCustomerData" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblIframe" runat="server" />
</form>
</body>
</html>
