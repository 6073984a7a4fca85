<%@ Page Language="C#" AutoEventWireup="false" ClassName="TakeRatioSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.TakeRatioSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
提成额度 <asp:TextBox ID="txtDegree" runat="server" />
<asp:DataGrid ID="dgdTakeRatioDegreeSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nBankID" /><asp:BoundColumn DataField="nProjectID" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="dlTakeRatioAmount" /><asp:BoundColumn DataField="nTakeRatioDegreeID" /></Columns></asp:DataGrid>
<asp:Label ID="lblCompany" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
银行 <asp:DropDownList ID="ddlBankID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencyCode" runat="server" AutoPostBack="true" />
<asp:RequiredFieldValidator ID="rfvDegree" runat="server" ControlToValidate="txtDegree" />
<asp:RangeValidator ID="rvDegree" runat="server" ControlToValidate="txtDegree" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="提成额度必须是数字！" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label2" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
