<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingFlowControl_aspx" Inherits="Web.Sales.Parking.ParkingFlowControl" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="LnkHouseRoom" runat="server" />
<asp:Label ID="lblHouseStatus" runat="server" />
<asp:Label ID="lblHouseS" runat="server" />
<asp:Label ID="lblHouseSquare" runat="server" />
<asp:Label ID="lblHousePrice" runat="server" />
<asp:LinkButton ID="LnkCustomName" runat="server" />
<asp:LinkButton ID="lbtHouseEvent" runat="server" Text="事件" />
特殊事件 <asp:DropDownList ID="ddlEspecialEvents" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="2">更名</asp:ListItem><asp:ListItem Value="3">换车位</asp:ListItem><asp:ListItem Value="7">补充折扣协议</asp:ListItem><asp:ListItem Value="8">退车位</asp:ListItem><asp:ListItem Value="12">撤销</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="lnkEventSubmit" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ImgUnlock" runat="server" AlternateText="解锁" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:Table ID="tblSaleProcess" runat="server" />
<div id="divInner" runat="server"></div>
<asp:Label ID="LblRelationHouse" runat="server" />
</form>
</body>
</html>
