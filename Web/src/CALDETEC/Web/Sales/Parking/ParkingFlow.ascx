<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Sales.Parking.ParkingFlow" %>
<asp:Table ID="tblSalesFlow" runat="server" />
