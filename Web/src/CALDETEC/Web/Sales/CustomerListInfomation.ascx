<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.Sales.CustomerListInfomation" %>
<asp:DataGrid ID="dgdH2C" runat="server" />
