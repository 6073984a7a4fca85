<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseRentEventHistory_aspx" Inherits="CALDETEC.Web.HouseRent.HouseRentEventHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:Table ID="tblEvent" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
