<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" />
<asp:Table ID="Table1" runat="server" />
<asp:DropDownList ID="DropDownList2" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:TextBox ID="TextBox2" runat="server" />
<asp:TextBox ID="TextBox3" runat="server" />
<asp:TextBox ID="TextBox4" runat="server" />
<table id="Table2" runat="server"></table>
<asp:Button ID="cmdSave" runat="server" Text="保存" />
<asp:DropDownList ID="DropDownList1" runat="server" />
</form>
</body>
</html>
