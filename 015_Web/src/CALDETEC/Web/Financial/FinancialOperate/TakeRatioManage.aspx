<%@ Page Language="C#" AutoEventWireup="false" ClassName="TakeRatioManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.TakeRatioManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox1" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Button ID="btnCount" runat="server" Text="计算" />
<asp:DropDownList ID="ddlBankID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
<asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
<asp:DataGrid ID="dgdTakeRatio" runat="server" />
</form>
</body>
</html>
