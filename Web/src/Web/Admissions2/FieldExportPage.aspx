<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.FieldExportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
表名 <asp:DropDownList ID="drpmc" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
字段 <asp:CheckBoxList ID="CheckBoxList1" runat="server" />
备用选项 <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
