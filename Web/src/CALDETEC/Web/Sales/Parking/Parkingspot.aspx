<%@ Page Language="C#" AutoEventWireup="false" ClassName="Parkingspot_aspx" Inherits="Web.Sales.Parking.ParkingSpot" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProjectName" runat="server" />
<asp:Table ID="tblSaleColor" runat="server" />
<asp:Table ID="tblHoldColor" runat="server" />
<asp:Table ID="tblLockColor" runat="server" />
<asp:Table ID="tblMoveInTransactColor" runat="server" />
<asp:Label ID="lblShowFlowControl" runat="server" />
<asp:Label ID="lblActiveX" runat="server" />
</form>
</body>
</html>
