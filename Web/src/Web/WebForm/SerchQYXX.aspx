<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.SerchQYXX" %>
<%@ Register TagPrefix="control" Namespace="Com.Nornelia.Apply.Control" Assembly="Web" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
查询条件 <asp:DropDownList ID="DDListTye" runat="server"><asp:ListItem Value="0">企业名称</asp:ListItem><asp:ListItem Value="1">注册号</asp:ListItem></asp:DropDownList>
关键字 <asp:TextBox ID="txtKey" runat="server" />
<asp:Button ID="btnSerch" runat="server" Text="查询" />
<table>
<control:ViewData ID="rptContent" runat="server" OnPageIndexChanged="PageChanged" Cols="4">
<ItemTemplate><tr><td><a href="ApplyEdit.aspx?yYZZZCH_GS=<%# Eval("YYZZZCH_GS") %>"><%# Eval("QYMC_GS") %></a></td><td><%# Eval("YYZZZCH_GS") %></td><td><%# Eval("FDDBR_GS") %></td><td><%# Eval("ZCDZ_GS") %></td></tr></ItemTemplate>
</control:ViewData>
</table>
</form>
</body>
</html>
