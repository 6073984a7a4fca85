<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" />
<asp:Table ID="Table1" runat="server" />
列数 <asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
文本1 <asp:TextBox ID="TextBox1" runat="server" />
文本2 <asp:TextBox ID="TextBox2" runat="server" />
文本3 <asp:TextBox ID="TextBox3" runat="server" />
文本4 <asp:TextBox ID="TextBox4" runat="server" />
<table id="Table2" runat="server"></table>
<asp:Button ID="cmdSave" runat="server" Text="保存" />
行数 <asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
