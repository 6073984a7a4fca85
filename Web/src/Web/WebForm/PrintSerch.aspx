<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.PrintSerch" %>
<%@ Register TagPrefix="control" Namespace="Com.Nornelia.Apply.Control" Assembly="Web" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
查询条件 <asp:DropDownList ID="DDListTye" runat="server"><asp:ListItem Value="0">机构名称</asp:ListItem><asp:ListItem Value="1">申请编号</asp:ListItem></asp:DropDownList>
关键字 <asp:TextBox ID="txtKey" runat="server" />
<asp:Button ID="btnSerch" runat="server" Text="查询" />
<table>
<control:ViewData ID="rptContent" runat="server" OnPageIndexChanged="PageChanged" Cols="3">
<ItemTemplate><tr><td><a href="ApplyPrint.aspx?GSApplysID=<%# Eval("ID") %>"><%# Eval("Organization_Name") %></a></td><td><%# Eval("Apply_ID") %></td><td><%# Eval("YYZZZCH_GS") %></td></tr></ItemTemplate>
</control:ViewData>
</table>
</form>
</body>
</html>
