<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.zykfsz" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
应用于所有院系 <asp:CheckBox ID="Chkyxqy" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label ID="lblxh" runat="server" Text='<%# Eval("xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别"><ItemTemplate><asp:Label ID="lbllb" runat="server" Text='<%# Eval("lb") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="功能"><ItemTemplate><asp:Label ID="lblgndm" runat="server" Text='<%# Eval("gndm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="使用"><ItemTemplate><asp:Label ID="lblsyzt" runat="server" Visible="false" Text='<%# Eval("syzt") %>' /><asp:RadioButtonList ID="rdosyzt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">使用</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:Label ID="lblczzt" runat="server" Visible="false" Text='<%# Eval("czzt") %>' /><asp:RadioButtonList ID="rdoczzt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">锁定</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
