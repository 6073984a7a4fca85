<%@ Page Language="C#" AutoEventWireup="false" ClassName="TakeRatioManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.TakeRatioManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox1" style="display:none" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:Button ID="btnCount" runat="server" Text="计算" />
银行 <asp:DropDownList ID="ddlBankID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
<asp:DataGrid ID="dgdTakeRatio" runat="server" />
</form>
</body>
</html>
