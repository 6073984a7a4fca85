<%@ Page Language="C#" AutoEventWireup="false" ClassName="SelectHouseParkingDetail_aspx" Inherits="SaleWeb.Sales.FlowControl.SelectHouseParkingDetail" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtOldParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnUrl" style="display:none" runat="server" />
<asp:Label ID="lblParkingCode" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblParkingTypeName" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:Label ID="lblStatusID" runat="server" />
<asp:ImageButton ID="ibtSelect" runat="server" AlternateText="选择" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
