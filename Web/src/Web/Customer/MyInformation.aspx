<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customer.MyInformation" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="CustomerName" ReadOnly="true" />
<asp:TemplateColumn><ItemTemplate><%# Eval("RealName") %></ItemTemplate><EditItemTemplate>真实姓名 <asp:TextBox ID="TextBox2" runat="server" Text='<%# Eval("RealName") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%# getSex(Eval("Sex").ToString()) %></ItemTemplate><EditItemTemplate>性别 <asp:RadioButtonList ID="RadioButtonList1" runat="server"><asp:ListItem Value="0">男</asp:ListItem><asp:ListItem Value="1">女</asp:ListItem></asp:RadioButtonList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%# Eval("Address") %></ItemTemplate><EditItemTemplate>地址 <asp:TextBox ID="TextBox3" runat="server" Text='<%# Eval("Address") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%# Eval("Phone") %></ItemTemplate><EditItemTemplate>电话 <asp:TextBox ID="TextBox4" runat="server" Text='<%# Eval("Phone") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%# Eval("Email") %></ItemTemplate><EditItemTemplate>邮箱 <asp:TextBox ID="TextBox5" runat="server" Text='<%# Eval("Email") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><%# Eval("QQ") %></ItemTemplate><EditItemTemplate>QQ <asp:TextBox ID="TextBox6" runat="server" Text='<%# Eval("QQ") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
