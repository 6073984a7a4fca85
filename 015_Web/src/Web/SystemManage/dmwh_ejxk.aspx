<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_ejxk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
一级学科 <asp:DropDownList ID="droyjxk" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
