<%@ Page Language="C#" AutoEventWireup="false" ClassName="AccountSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.AccountSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBamkName" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdAccountSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sAccountSetName" /><asp:BoundColumn DataField="nAccountSetStatus" /><asp:BoundColumn DataField="nAccountSetID" /></Columns></asp:DataGrid>
账套名称 <asp:TextBox ID="txtAccountSet" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Button ID="btnActive" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label10" runat="server" />
<asp:RequiredFieldValidator ID="rfvAccountSet" runat="server" ControlToValidate="txtAccountSet" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
