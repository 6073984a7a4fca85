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
<asp:DataGrid ID="dgData" runat="server" DataKeyField="userid" AllowPaging="true" AllowSorting="true">
<Columns>
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="userid" DataNavigateUrlFormatString="UseEdit.aspx?id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
