<%@ Page Language="C#" AutoEventWireup="false" ClassName="flowcontrol_aspx" Inherits="Web.Sales.Flowcontrol" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Table ID="tblSaleProcess" runat="server" />
<asp:Label ID="lblHouseRoom" runat="server" />
<asp:Label ID="lblHouseStatus" runat="server" />
<asp:Label ID="lblHouseStyle" runat="server" />
<asp:Label ID="lblHouseSquare" runat="server" />
<asp:Label ID="lblHousePrice" runat="server" />
特殊事件 <asp:DropDownList ID="ddlEspecialEvents" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="2">更名</asp:ListItem><asp:ListItem Value="3">换房</asp:ListItem><asp:ListItem Value="7">变更折扣</asp:ListItem><asp:ListItem Value="8">退房</asp:ListItem><asp:ListItem Value="12">撤销</asp:ListItem><asp:ListItem Value="13">进程调整</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblHouseS" runat="server" />
<div id="divInner" runat="server"></div>
<asp:ImageButton ID="lnkEventSubmit" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ImgUnlock" runat="server" AlternateText="解锁" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:LinkButton ID="lbtHouseEvent" runat="server" Text="事件" />
<asp:LinkButton ID="LnkCustomName" runat="server" />
<asp:LinkButton ID="LnkHouseRoom" runat="server" />
<asp:Label ID="lblOutOfPayment" runat="server" />
<asp:LinkButton ID="lnkParking" runat="server" Text="关联车位" />
<asp:LinkButton ID="lnkPrecedency" runat="server" Text="优先选房" />
<asp:Label ID="lblCancelContract" runat="server" />
<asp:Label ID="txtWaitFinancial" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="解除协议" />
</form>
</body>
</html>
