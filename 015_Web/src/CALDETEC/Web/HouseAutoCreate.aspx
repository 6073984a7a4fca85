<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseAutoCreate_aspx" Inherits="CALDETEC.Web.HouseAutoCreate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="PanelUC" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtCompanyID" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBuildings" runat="server" />
<asp:DropDownList ID="ddlIntervalChar" runat="server"><asp:ListItem Value="">无</asp:ListItem><asp:ListItem Value="-">-</asp:ListItem><asp:ListItem Value="_">_</asp:ListItem></asp:DropDownList>
<asp:RadioButton ID="rbtUnitChar" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtUnitCodeStr" runat="server" />
<asp:RadioButton ID="rbtUnitInt" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtUnitNumBegin" runat="server" />
<asp:TextBox ID="txtUnitNumEnd" runat="server" />
<asp:TextBox ID="txtFloorNumBegin" runat="server" />
<asp:TextBox ID="txtFloorNumEnd" runat="server" />
<asp:RadioButton ID="rbtHouseNoChar" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtHouseCodeStr" runat="server" />
<asp:RadioButton ID="rbtHouseNoInt" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtHouseNumBegin" runat="server" />
<asp:TextBox ID="txtHouseNumEnd" runat="server" />
<asp:CompareValidator ID="cpvUnit" runat="server" Visible="false" />
<asp:CompareValidator ID="cpvFloor" runat="server" Visible="false" />
<asp:CompareValidator ID="cpvHouse" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rfvUnitCodeStr" runat="server" ControlToValidate="txtUnitCodeStr" />
<asp:RangeValidator ID="rgvUnitNumBegin" runat="server" ControlToValidate="txtUnitNumBegin" Enabled="false" />
<asp:RangeValidator ID="rgvUnitNumEnd" runat="server" ControlToValidate="txtUnitNumEnd" Enabled="false" />
<asp:RangeValidator ID="RangeValidatorFloorNumEnd" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvFloorNUmBegin" runat="server" ControlToValidate="txtFloorNumBegin" Enabled="false" />
<asp:RequiredFieldValidator ID="rfvHouseCodeStr" runat="server" ControlToValidate="txtHouseCodeStr" />
<asp:RangeValidator ID="rgvHouseNumBegin" runat="server" ControlToValidate="txtHouseNumBegin" Enabled="false" />
<asp:RangeValidator ID="rgvHouseNumEnd" runat="server" ControlToValidate="txtHouseNumEnd" Enabled="false" />
<asp:ValidationSummary ID="vdsAutoCreateHouse" runat="server" />
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="btnReset" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" />
<asp:ImageButton ID="btnCancel" runat="server" />
<asp:ImageButton ID="btnChecked" runat="server" />
<asp:Label ID="lblInsertError" runat="server" />
</form>
</body>
</html>
