<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptBooks_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptBooks" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="lblCompanyName" runat="server" />
<asp:DataGrid ID="dgdReceiptBooks" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptBookID" /><asp:ButtonColumn CommandName="Select" DataTextField="sBookCode" /><asp:BoundColumn DataField="sPrefixCode" /><asp:BoundColumn DataField="sBeginCode" /><asp:BoundColumn DataField="sEndCode" /><asp:BoundColumn DataField="sUseEntityName" /><asp:BoundColumn DataField="sCurrentState" /></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:Label ID="Label3" runat="server" />
本号 <asp:TextBox ID="txtBookCode" runat="server" />
<asp:Label ID="Label4" runat="server" />
购买日期 <asp:TextBox ID="txtPurchaseDate" runat="server" />
<asp:Label ID="Label5" runat="server" />
使用单位类型 <asp:DropDownList ID="ddlUseEntityType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">公司</asp:ListItem><asp:ListItem Value="2">项目</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label13" runat="server" />
使用单位 <asp:DropDownList ID="ddlUseEntityName" runat="server" />
<asp:Label ID="Label11" runat="server" />
领用日期 <asp:TextBox ID="txtUseDate" runat="server" />
<asp:Label ID="Label7" runat="server" />
领用人 <asp:TextBox ID="txtGetUser" runat="server" />
<asp:Label ID="Label6" runat="server" />
开始编号 <asp:TextBox ID="txtBeginCode" runat="server" />
<asp:Label ID="Label12" runat="server" />
结束编号 <asp:TextBox ID="txtEndCode" runat="server" />
<asp:Label ID="Label14" runat="server" />
核销日期 <asp:TextBox ID="txtVerifyCancelDate" runat="server" />
已审核 <asp:CheckBox ID="chkIsCheck" runat="server" AutoPostBack="true" />
<asp:Label ID="Label10" runat="server" />
<div id="Div2" runat="server"></div>
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtReceiptBookID" style="display:none" runat="server" />
已核销 <asp:CheckBox ID="chkVerifyCancel" runat="server" />
<asp:RequiredFieldValidator ID="rfvBookCode" runat="server" ControlToValidate="txtBookCode" />
<asp:ValidationSummary ID="vdsReceiptBooks" runat="server" />
<asp:RangeValidator ID="rgvPurchaseDate" runat="server" ControlToValidate="txtPurchaseDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="购买日期不是有效的日期！" />
<asp:RangeValidator ID="rgvUseDate" runat="server" ControlToValidate="txtUseDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="领用日期不是有效的日期！" />
<asp:RangeValidator ID="rgvVerifyCancelDate" runat="server" ControlToValidate="txtVerifyCancelDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="核销日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDateChk" runat="server" Visible="false" />
<asp:Label ID="Label15" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:RequiredFieldValidator ID="rfvBeginCode" runat="server" ControlToValidate="txtBeginCode" />
<asp:RequiredFieldValidator ID="rfvEndCode" runat="server" ControlToValidate="txtEndCode" />
<asp:Label ID="Label9" runat="server" />
<asp:CompareValidator ID="cpvbgn_end" runat="server" ControlToValidate="txtEndCode" ControlToCompare="txtBeginCode" Operator="GreaterThanEqual" Type="Double" ErrorMessage="结束编号不能小于开始编号！" />
<asp:TextBox ID="txtUseCompanyID1" style="display:none" runat="server" />
<asp:TextBox ID="txtUseProjectID1" style="display:none" runat="server" />
收据前缀 <asp:TextBox ID="txtPrefixCode" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
</form>
</body>
</html>
