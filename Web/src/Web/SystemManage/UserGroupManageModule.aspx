<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupManageModule" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="groupID" style="display:none" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="lbgroupcode" runat="server" />
<asp:Label ID="lbgroupdesc" runat="server" />
</form>
<form method="post" action="UserGroupManageModule.aspx?id=<%= HttpUtility.UrlEncode(lbgroupcode.Text) %>">
<input type="hidden" name="dowhat" value="1" />
<% foreach (System.Data.DataRow r in dt.Rows) { %><input type="checkbox" name="moduleValueID" value="<%= HttpUtility.HtmlAttributeEncode(r["modulecode"].ToString()) %>"<%= r["isgranted"].ToString() == "1" ? " checked=\"checked\"" : "" %> /><%= HttpUtility.HtmlEncode(r["moduledesc"].ToString()) %><br />
<% } %><input type="submit" name="save" value="保存" />
</form>
</body>
</html>
