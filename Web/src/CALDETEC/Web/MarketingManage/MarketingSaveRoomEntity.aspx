<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingSaveRoomEntity_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingSaveRoomEntity" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnDiscountID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouselst" style="display:none" runat="server" />
<asp:TextBox ID="txtNo" style="display:none" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveOK" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtSaveRoomEntity" runat="server" AlternateText="保存" />
</form>
</body>
</html>
