<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencyMain_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencyMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="txtPrecedency" runat="server" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:Table ID="tblLockColor" runat="server" />
<asp:Table ID="tblHoldColor" runat="server" />
<asp:Table ID="tblSaleColor" runat="server" />
<asp:Table ID="tblMoveInTransactColor" runat="server" />
<asp:Label ID="lblActiveX" runat="server" />
</form>
</body>
</html>
