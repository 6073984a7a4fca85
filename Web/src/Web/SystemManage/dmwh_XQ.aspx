<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.CampusCodePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="校区代码"><ItemTemplate><asp:Label ID="lbldm" runat="server" Text='<%# Eval("dm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdm1" runat="server" Text='<%# Eval("dm") %>' /><asp:TextBox ID="txtdm11" runat="server" Visible="false" Text='<%# Eval("dm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="校区名称"><ItemTemplate><%# Eval("dmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmc1" runat="server" Text='<%# Eval("dmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
