<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UCAgencyPayment" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<asp:DropDownList ID="ddlPaymentTypeName" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtMoneyToPay" runat="server" />
<asp:DropDownList ID="ddlCurrencyName" runat="server" />
<asp:TextBox ID="txtDescripte" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭明细" />
<asp:DropDownList ID="ddlPaymentTypeItemName" runat="server" />
<asp:Panel ID="pnlSaleTempProcess" runat="server" />
<asp:TextBox ID="txtOrderNo" runat="server" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dlMoneyPayLeft" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
