<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
信息类别 <asp:DropDownList ID="dropInfoClass" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" DataKeyField="groupcode" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortgroupcode" runat="server" CommandName="Sort" CommandArgument="groupcode" Text="用户组代码" /></HeaderTemplate><ItemTemplate><%# Eval("groupcode") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortgroupdesc" runat="server" CommandName="Sort" CommandArgument="groupdesc" Text="用户组名称" /></HeaderTemplate><ItemTemplate><%# Eval("groupdesc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtgroupdesc" runat="server" Text='<%# Eval("groupdesc") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><a href='UserGroupManageModule.aspx?id=<%# Eval("groupcode") %>'>模块</a> <a href='UserGroupManageUser.aspx?id=<%# Eval("groupcode") %>'>用户</a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
产品 <asp:DropDownList ID="dropproductlist" runat="server" />
规格 <asp:DropDownList ID="dropspeclist" runat="server" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
