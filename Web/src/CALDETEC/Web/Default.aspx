<%@ Page Language="C#" AutoEventWireup="false" ClassName="Default_aspx" Inherits="CALDETEC.Web._Default" %>
<!DOCTYPE html>
<html>
<head><title>CALDETEC</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Button ID="Button1" runat="server" Text="OK" />
<asp:Label ID="lblScript" runat="server" />
</form>
</body>
</html>
