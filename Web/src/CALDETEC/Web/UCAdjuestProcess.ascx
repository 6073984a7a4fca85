<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCAdjuestProcess" %>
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
款项子类型 <asp:DropDownList ID="ddlPaymentTypeItemName" runat="server"><asp:ListItem Value="0">无</asp:ListItem><asp:ListItem Value="410">首期款</asp:ListItem><asp:ListItem Value="420">定金</asp:ListItem><asp:ListItem Value="430">按揭款</asp:ListItem></asp:DropDownList>
款项类型 <asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true"><asp:ListItem Value="0">无</asp:ListItem><asp:ListItem Value="110">房款</asp:ListItem><asp:ListItem Value="260">车位款</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtOperateType" style="display:none" runat="server" />
固定准备期进程 <asp:DropDownList ID="ddlFixPrepareProcess" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
进程名称 <asp:TextBox ID="txtItemName" runat="server" />
