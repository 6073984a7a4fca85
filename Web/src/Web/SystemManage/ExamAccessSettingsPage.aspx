<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.ExamAccessSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label ID="lbllb" runat="server" Visible="false" Text='<%# Eval("lb") %>' /><asp:Label ID="lblxh" runat="server" Text='<%# Eval("xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gnmc" HeaderText="功能名称" />
<asp:TemplateColumn HeaderText="开放状态"><ItemTemplate><asp:Label ID="lblkfzt" runat="server" Visible="false" Text='<%# Eval("kfzt") %>' /><asp:RadioButtonList ID="rdokfzt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
