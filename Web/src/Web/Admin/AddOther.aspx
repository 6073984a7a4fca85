<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.AddOther" %>
<html>
<head><title></title><script type="text/javascript" src="btnOpen.js"></script></head>
<body>
<form id="MainForm" runat="server">
标题 <asp:TextBox ID="TextBox1" runat="server" />
类别 <asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="1">电脑</asp:ListItem><asp:ListItem Value="2">手机</asp:ListItem><asp:ListItem Value="3">数码相机</asp:ListItem><asp:ListItem Value="4">MP3</asp:ListItem><asp:ListItem Value="5">办公外设</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="插入图片" data-dialog="updown1.aspx" />
内容 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="新增" OnClick="btnAdd_Click" />
</form>
</body>
</html>
