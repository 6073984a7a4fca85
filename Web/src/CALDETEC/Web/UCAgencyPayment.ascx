<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCAgencyPayment" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
款项类型 <asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true" />
应付金额 <asp:TextBox ID="txtMoneyToPay" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencyName" runat="server" />
进程描述 <asp:TextBox ID="txtDescripte" runat="server" />
进程时限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭明细" />
款项子类型 <asp:DropDownList ID="ddlPaymentTypeItemName" runat="server" />
<asp:Panel ID="pnlSaleTempProcess" runat="server" />
进程顺序 <asp:TextBox ID="txtOrderNo" runat="server" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dlMoneyPayLeft" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
