<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.CodeCategoryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="门类代码"><ItemTemplate><asp:Label ID="lblmldm" runat="server" Text='<%# Eval("MLDM") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmldm1" runat="server" Text='<%# Eval("MLDM") %>' /><asp:TextBox ID="txtmldm11" runat="server" Text='<%# Eval("MLDM") %>' Visible="false" /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmldm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="门类名称"><ItemTemplate><%# Eval("MLMC") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmlmc1" runat="server" Text='<%# Eval("MLMC") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmlmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
