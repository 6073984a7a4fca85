<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingSaveRoomEntity_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingSaveRoomEntity" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnDiscountID" runat="server" />
<asp:TextBox ID="txtHouselst" runat="server" />
<asp:TextBox ID="txtNo" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" runat="server" />
<asp:TextBox ID="txtSaveOK" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtSaveRoomEntity" runat="server" AlternateText="保存" />
</form>
</body>
</html>
