<%@ Page Language="C#" AutoEventWireup="false" ClassName="FundTypeSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.FundTypeSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:DataGrid ID="dgdFundTypeSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="Select" /><asp:BoundColumn DataField="sFundTypeName" /><asp:BoundColumn DataField="dlLateFeeRate" /><asp:BoundColumn DataField="nFundTypeStatus" /><asp:BoundColumn DataField="nFundTypeID" /></Columns></asp:DataGrid>
款项类型名称 <asp:TextBox ID="txtFundTypeSet" runat="server" />
滞纳金比率 <asp:TextBox ID="txtLateFeeRate" runat="server" />
<asp:Button ID="btnType" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:RequiredFieldValidator ID="rfvFundTypeSet" runat="server" ControlToValidate="txtFundTypeSet" />
<asp:RangeValidator ID="rvLatefee" runat="server" ControlToValidate="txtLateFeeRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="滞纳金比率应在0到100之间！" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label2" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
