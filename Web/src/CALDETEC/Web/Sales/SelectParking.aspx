<%@ Page Language="C#" AutoEventWireup="false" ClassName="SelectParking_aspx" Inherits="CALDETEC.Web.Sales.SelectParking" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProjectName" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblParkingActiveFrame" runat="server" />
<asp:Label ID="lblMainFrame" runat="server" />
<asp:TextBox ID="txtReturnUrl" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
