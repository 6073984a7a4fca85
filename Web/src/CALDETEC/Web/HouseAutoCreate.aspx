<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseAutoCreate_aspx" Inherits="CALDETEC.Web.HouseAutoCreate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="PanelUC" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuildings" runat="server" />
间隔符 <asp:DropDownList ID="ddlIntervalChar" runat="server"><asp:ListItem Value="">无</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem><asp:ListItem Value="_">_</asp:ListItem></asp:DropDownList>
字符型单元号 <asp:RadioButton ID="rbtUnitChar" runat="server" AutoPostBack="true" />
单元号格式 <asp:TextBox ID="txtUnitCodeStr" runat="server" />
数字型单元号 <asp:RadioButton ID="rbtUnitInt" runat="server" AutoPostBack="true" />
开始单元号 <asp:TextBox ID="txtUnitNumBegin" runat="server" />
结束单元号 <asp:TextBox ID="txtUnitNumEnd" runat="server" />
开始楼层 <asp:TextBox ID="txtFloorNumBegin" runat="server" />
结束楼层 <asp:TextBox ID="txtFloorNumEnd" runat="server" />
字符型房间号 <asp:RadioButton ID="rbtHouseNoChar" runat="server" AutoPostBack="true" />
房号格式 <asp:TextBox ID="txtHouseCodeStr" runat="server" />
数字型房间号 <asp:RadioButton ID="rbtHouseNoInt" runat="server" AutoPostBack="true" />
开始房号 <asp:TextBox ID="txtHouseNumBegin" runat="server" />
结束房号 <asp:TextBox ID="txtHouseNumEnd" runat="server" />
<asp:CompareValidator ID="cpvUnit" runat="server" ControlToValidate="txtUnitNumEnd" ControlToCompare="txtUnitNumBegin" Operator="GreaterThanEqual" Type="Integer" ErrorMessage="结束单元号不能小于开始单元号！" />
<asp:CompareValidator ID="cpvFloor" runat="server" ControlToValidate="txtFloorNumEnd" ControlToCompare="txtFloorNumBegin" Operator="GreaterThanEqual" Type="Integer" ErrorMessage="结束楼层不能小于开始楼层！" />
<asp:CompareValidator ID="cpvHouse" runat="server" ControlToValidate="txtHouseNumEnd" ControlToCompare="txtHouseNumBegin" Operator="GreaterThanEqual" Type="Integer" ErrorMessage="结束房号不能小于开始房号！" />
<asp:RequiredFieldValidator ID="rfvUnitCodeStr" runat="server" ControlToValidate="txtUnitCodeStr" />
<asp:RangeValidator ID="rgvUnitNumBegin" runat="server" ControlToValidate="txtUnitNumBegin" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="开始单元号必须是整数！" />
<asp:RangeValidator ID="rgvUnitNumEnd" runat="server" ControlToValidate="txtUnitNumEnd" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="结束单元号必须是整数！" />
<asp:RangeValidator ID="RangeValidatorFloorNumEnd" runat="server" ControlToValidate="txtFloorNumEnd" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="结束楼层必须是整数！" />
<asp:RangeValidator ID="rgvFloorNUmBegin" runat="server" ControlToValidate="txtFloorNumBegin" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="开始楼层必须是整数！" />
<asp:RequiredFieldValidator ID="rfvHouseCodeStr" runat="server" ControlToValidate="txtHouseCodeStr" />
<asp:RangeValidator ID="rgvHouseNumBegin" runat="server" ControlToValidate="txtHouseNumBegin" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="开始房号必须是整数！" />
<asp:RangeValidator ID="rgvHouseNumEnd" runat="server" ControlToValidate="txtHouseNumEnd" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="结束房号必须是整数！" />
<asp:ValidationSummary ID="vdsAutoCreateHouse" runat="server" />
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="btnReset" runat="server" AlternateText="重置" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="btnChecked" runat="server" AlternateText="删除房间" />
<asp:Label ID="lblInsertError" runat="server" />
</form>
</body>
</html>
