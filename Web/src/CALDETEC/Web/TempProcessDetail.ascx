<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCTempProcessDetail" %>
<asp:Panel ID="pnlSaleTempProcess" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
进程顺序 <asp:TextBox ID="txtOrderNo" runat="server" />
进程时限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
进程描述 <asp:TextBox ID="txtDescripte" runat="server" />
剩余金额 <asp:TextBox ID="txtMoneyPayLeft" runat="server" />
已付金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencyName" runat="server" />
应付金额 <asp:TextBox ID="txtMoneyToPay" runat="server" />
<asp:TextBox ID="txtOperateType" style="display:none" runat="server" />
固定准备期进程 <asp:DropDownList ID="ddlFixPrepareProcess" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
后续进程时限统一 <asp:CheckBox ID="ckbAllFinishedTime" runat="server" />
进程名称 <asp:TextBox ID="txtItemName" runat="server" />
<asp:TextBox ID="TxtParentID" style="display:none" runat="server" />
系统操作 <asp:DropDownList ID="ddlSystemOperateID" runat="server" />
房屋当前状态 <asp:DropDownList ID="ddlHouseStatus" runat="server" />
款项类型 <asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true" />
款项子类型 <asp:DropDownList ID="ddlPaymentTypeItemName" runat="server" />
本金减免 <asp:TextBox ID="txtPrincipalDeratePay" runat="server" />
<asp:TextBox ID="txtXMLPath" style="display:none" runat="server" />
