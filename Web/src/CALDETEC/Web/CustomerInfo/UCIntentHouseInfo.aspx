<%@ Page Language="C#" AutoEventWireup="false" ClassName="UCIntentHouseInfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.UCIntentHouseInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblStatus" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblHouseArea" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="返回" />
<asp:TextBox ID="txtOldHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnUrl" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnStatus" style="display:none" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
</form>
</body>
</html>
