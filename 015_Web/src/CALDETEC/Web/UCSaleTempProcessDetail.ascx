<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCSaleTempProcessDetail" %>
<asp:Panel ID="pnlSaleTempProcess" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:DropDownList ID="ddlSystemOperateID" runat="server" />
<asp:TextBox ID="txtOrderNo" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtDescripte" runat="server" />
<asp:DropDownList ID="ddlHouseStatus" runat="server" />
<asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPaymentTypeItemName" runat="server" />
<asp:TextBox ID="txtMoneyToPay" runat="server" />
<asp:TextBox ID="txtMoneyPayed" runat="server" />
<asp:TextBox ID="txtMoneyPayLeft" runat="server" />
<asp:DropDownList ID="ddlCurrencyName" runat="server" />
<asp:TextBox ID="txtOperateType" runat="server" />
<asp:DropDownList ID="ddlFixPrepareProcess" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="ckbAllFinishedTime" runat="server" />
<asp:TextBox ID="txtItemName" runat="server" />
<asp:TextBox ID="TxtParentID" runat="server" />
