<%@ Page Language="C#" AutoEventWireup="false" ClassName="UCHouseInfo_aspx" Inherits="CALDETEC.Web.Sales.UCHouseInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblStatus" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblHouseArea" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="确定选择" />
<asp:TextBox ID="txtOldHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnUrl" style="display:none" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
</form>
</body>
</html>
