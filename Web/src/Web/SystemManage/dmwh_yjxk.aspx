<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_yjxk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
门类 <asp:DropDownList ID="droMl" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="一级学科代码"><ItemTemplate><asp:Label ID="lbldm" runat="server" Text='<%# Eval("xkdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdm1" runat="server" Text='<%# Eval("xkdm") %>' /><asp:TextBox ID="txtdm11" runat="server" Visible="false" Text='<%# Eval("xkdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="一级学科名称"><ItemTemplate><%# Eval("xkmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmc1" runat="server" Text='<%# Eval("xkmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# Eval("bz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbz1" runat="server" Text='<%# Eval("bz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学科建设性质"><ItemTemplate><%# Eval("xkjsxz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtxkjsxz1" runat="server" Text='<%# Eval("xkjsxz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtxkjsxz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
