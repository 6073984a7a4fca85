<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserManager" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="dlistyx" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
用户组 <asp:DropDownList ID="UserGroupList" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" DataKeyField="userid" AllowPaging="true" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortuserid" runat="server" CommandName="Sort" CommandArgument="userid" Text="用户号" /></HeaderTemplate><ItemTemplate><%# Eval("userid") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortusername" runat="server" CommandName="Sort" CommandArgument="username" Text="用户名" /></HeaderTemplate><ItemTemplate><%# Eval("username") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortssyx" runat="server" CommandName="Sort" CommandArgument="ssyx" Text="所属院系" /></HeaderTemplate><ItemTemplate><%# Eval("ssyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortpasswd" runat="server" CommandName="Sort" CommandArgument="passwd" Text="密码" /></HeaderTemplate><ItemTemplate><%# Eval("passwd") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortstatus" runat="server" CommandName="Sort" CommandArgument="status" Text="状态" /></HeaderTemplate><ItemTemplate><%# Eval("status") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortrole" runat="server" CommandName="Sort" CommandArgument="role" Text="角色" /></HeaderTemplate><ItemTemplate><%# Eval("role") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyhz" runat="server" CommandName="Sort" CommandArgument="yhz" Text="用户组" /></HeaderTemplate><ItemTemplate><%# Eval("yhz") %></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="userid" DataNavigateUrlFormatString="UseEdit.aspx?id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
