<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.SetWebConfig" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btn" runat="server" Text="加载" OnClick="btn_Click" />
<asp:Button ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
<asp:Button ID="btnSetConfig" runat="server" Text="保存" OnClick="btn_SetConfig" />
数据库列表 <asp:DropDownList ID="drpDataBase" runat="server" />
服务器列表 <asp:DropDownList ID="drpSqlserver" runat="server" />
<div id="labMessage" runat="server"></div>
<asp:ScriptManager ID="ScriptManager1" runat="server" />
数据库 <asp:TextBox ID="txtDataBase" runat="server" />
密码 <asp:TextBox ID="txtPwd" runat="server" />
服务器 <asp:TextBox ID="txtSqlserver" runat="server" />
用户名 <asp:TextBox ID="txtUserName" runat="server" />
</form>
</body>
</html>
