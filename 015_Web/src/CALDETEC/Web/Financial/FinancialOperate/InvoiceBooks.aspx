<%@ Page Language="C#" AutoEventWireup="false" ClassName="InvoiceBooks_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.InvoiceBooks" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtInvoiceBookID" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:TextBox ID="txtUserID" runat="server" />
<asp:CheckBox ID="chkVerifyCancel" runat="server" />
<asp:CheckBox ID="chkisCheck" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtBookCode" runat="server" />
<asp:TextBox ID="txtEndCode" runat="server" />
<asp:TextBox ID="txtBeginCode" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:DropDownList ID="ddlUseEntityType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">公司</asp:ListItem><asp:ListItem Value="2">项目</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlUseEntityName" runat="server" />
<asp:TextBox ID="txtDigital" runat="server" />
<asp:Label ID="LblCompanyName" runat="server" />
<asp:DataGrid ID="DGdInvoiceBooks" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceBookID" /><asp:ButtonColumn CommandName="Select" DataTextField="sBookCode" /><asp:BoundColumn DataField="sBeginCode" /><asp:BoundColumn DataField="sEndCode" /><asp:BoundColumn DataField="sUseEntityName" /><asp:BoundColumn DataField="sCurrentState" /></Columns></asp:DataGrid>
<asp:Label ID="LblInvoiceBooksCode" runat="server" />
<asp:TextBox ID="txtEditMode" runat="server" />
<asp:TextBox ID="txtSUserID" runat="server" />
<asp:TextBox ID="txtGetUser" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:ValidationSummary ID="vdsInvoiceBooks" runat="server" />
<asp:RequiredFieldValidator ID="rfvBookCode" runat="server" ControlToValidate="txtBookCode" />
<asp:RangeValidator ID="rvdPurchaseDate" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdDateChk2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rvfBeginCode" runat="server" ControlToValidate="txtBeginCode" />
<asp:RequiredFieldValidator ID="rvfEndCode" runat="server" ControlToValidate="txtEndCode" />
<asp:TextBox ID="txtSCompanyID" runat="server" />
<asp:TextBox ID="txtCompanyID" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label16" runat="server" />
<asp:RangeValidator ID="rvdDateChk1" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdUseDate" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdVerifyCancelDate" runat="server" Visible="false" />
<asp:Label ID="lblVerifyCancelDate" runat="server" />
<asp:Label ID="lblUseDate" runat="server" />
<asp:DropDownList ID="ddlDigital" runat="server"><asp:ListItem Value="8">8</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblPurchaseDate" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
