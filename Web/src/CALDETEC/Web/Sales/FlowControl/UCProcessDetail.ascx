<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Sales.FlowControl.UCProcessDetail" %>
款项名称 <asp:TextBox ID="txtItemName" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencyName" runat="server" />
款项类型 <asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true" />
款项 <asp:DropDownList ID="ddlPaymentTypeItemName" runat="server" />
业务操作 <asp:DropDownList ID="ddlSystemOperateID" runat="server" />
房屋状态 <asp:DropDownList ID="ddlHouseStatus" runat="server" />
应付金额 <asp:TextBox ID="txtMoneyToPay" runat="server" />
已付金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
未付金额 <asp:TextBox ID="txtMoneyPayLeft" runat="server" />
说明 <asp:TextBox ID="txtDescripte" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
序号 <asp:TextBox ID="txtOrderNo" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtOperateType" style="display:none" runat="server" />
<asp:TextBox ID="TxtParentID" style="display:none" runat="server" />
<asp:TextBox ID="txtXMLPath" style="display:none" runat="server" />
前置进程 <asp:DropDownList ID="ddlFixPrepareProcess" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
全部完成时间 <asp:CheckBox ID="ckbAllFinishedTime" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Panel ID="pnlSaleTempProcess" runat="server" />
