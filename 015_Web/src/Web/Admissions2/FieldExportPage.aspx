<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.FieldExportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="drpmc" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpnd" runat="server" />
<asp:CheckBoxList ID="CheckBoxList1" runat="server" />
<asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
