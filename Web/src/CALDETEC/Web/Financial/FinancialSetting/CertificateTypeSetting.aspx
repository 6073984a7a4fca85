<%@ Page Language="C#" AutoEventWireup="false" ClassName="CertificateTypeSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.CertificateTypeSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblCurrToRate" runat="server" />
<asp:Label ID="lblCurrencyName" runat="server" />
<asp:Label ID="lblSelectCurrency" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
证明类型名称 <asp:TextBox ID="txtCertificateTypeName" runat="server" />
证明类型编码 <asp:TextBox ID="txtCertificateTypeCode" runat="server" />
销售状态 <asp:DropDownList ID="ddlSaleStatus" runat="server" />
<asp:DataGrid ID="dgdCertificateType" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nCertificateTypeID" /><asp:BoundColumn DataField="sCertificateTypeName" /><asp:BoundColumn DataField="nSaleStatusID" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:RangeValidator ID="rgvCode" runat="server" ControlToValidate="txtCertificateTypeCode" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="证明类型编码必须是整数！" />
<asp:RequiredFieldValidator ID="rfvCode" runat="server" ControlToValidate="txtCertificateTypeCode" ErrorMessage="证明类型编码不能为空！" />
<asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtCertificateTypeName" ErrorMessage="证明类型名称不能为空！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
