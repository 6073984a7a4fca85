<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingEventHistory_aspx" Inherits="Web.Sales.Parking.ParkingEventHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblParkingName" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblParkingType" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:DataGrid ID="dgdParkingEvent" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nEventType" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nParkingEventID" /><asp:BoundColumn DataField="dtHappenDateTime" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="sExecutor" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:Label ID="lblName" runat="server" />
<asp:Label ID="lblType" runat="server" />
<asp:TextBox ID="txtParkingContractID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
