<%@ Page Language="C#" AutoEventWireup="false" ClassName="RightModify_aspx" Inherits="CALDETEC.Web.SystemAdministrate.RightModify" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdSystemOperate" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nSystemOperateID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sSystemOperateName" /></Columns></asp:DataGrid>
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtsPageCode" style="display:none" runat="server" />
</form>
</body>
</html>
