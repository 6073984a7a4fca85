<%@ Page Language="C#" AutoEventWireup="false" ClassName="InvoiceBooks_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.InvoiceBooks" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtInvoiceBookID" style="display:none" runat="server" />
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
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
已核销 <asp:CheckBox ID="chkVerifyCancel" runat="server" />
已审核 <asp:CheckBox ID="chkisCheck" runat="server" />
<asp:Label ID="Label2" runat="server" />
本号 <asp:TextBox ID="txtBookCode" runat="server" />
结束编号 <asp:TextBox ID="txtEndCode" runat="server" />
开始编号 <asp:TextBox ID="txtBeginCode" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
使用单位类型 <asp:DropDownList ID="ddlUseEntityType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">公司</asp:ListItem><asp:ListItem Value="2">项目</asp:ListItem></asp:DropDownList>
使用单位 <asp:DropDownList ID="ddlUseEntityName" runat="server" />
<asp:TextBox ID="txtDigital" style="display:none" runat="server" />
<asp:Label ID="LblCompanyName" runat="server" />
<asp:DataGrid ID="DGdInvoiceBooks" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceBookID" /><asp:ButtonColumn CommandName="Select" DataTextField="sBookCode" /><asp:BoundColumn DataField="sBeginCode" /><asp:BoundColumn DataField="sEndCode" /><asp:BoundColumn DataField="sUseEntityName" /><asp:BoundColumn DataField="sCurrentState" /></Columns></asp:DataGrid>
<asp:Label ID="LblInvoiceBooksCode" runat="server" />
<asp:TextBox ID="txtEditMode" style="display:none" runat="server" />
<asp:TextBox ID="txtSUserID" style="display:none" runat="server" />
领用人 <asp:TextBox ID="txtGetUser" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:ValidationSummary ID="vdsInvoiceBooks" runat="server" />
<asp:RequiredFieldValidator ID="rfvBookCode" runat="server" ControlToValidate="txtBookCode" />
<asp:RangeValidator ID="rvdPurchaseDate" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdDateChk2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rvfBeginCode" runat="server" ControlToValidate="txtBeginCode" />
<asp:RequiredFieldValidator ID="rvfEndCode" runat="server" ControlToValidate="txtEndCode" />
<asp:TextBox ID="txtSCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label16" runat="server" />
<asp:RangeValidator ID="rvdDateChk1" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdUseDate" runat="server" Visible="false" />
<asp:RangeValidator ID="rvdVerifyCancelDate" runat="server" Visible="false" />
核销日期 <asp:Label ID="lblVerifyCancelDate" runat="server" />
领用日期 <asp:Label ID="lblUseDate" runat="server" />
位数 <asp:DropDownList ID="ddlDigital" runat="server"><asp:ListItem Value="8">8</asp:ListItem></asp:DropDownList>
购买日期 <asp:Label ID="lblPurchaseDate" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
