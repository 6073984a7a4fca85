<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseRentEventHistory_aspx" Inherits="CALDETEC.Web.HouseRent.HouseRentEventHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:Table ID="tblEvent" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
