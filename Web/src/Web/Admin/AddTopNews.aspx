<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.AddTopNews" %>
<html>
<head><title></title><script type="text/javascript" src="btnOpen.js"></script><script type="text/javascript" src="../checkEmpty.js"></script></head>
<body>
<form id="MainForm" runat="server">
标题 <asp:TextBox ID="TextBox1" runat="server" />
类别 <asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="1">电脑</asp:ListItem><asp:ListItem Value="2">手机</asp:ListItem><asp:ListItem Value="3">数码相机</asp:ListItem><asp:ListItem Value="4">MP3</asp:ListItem><asp:ListItem Value="5">办公外设</asp:ListItem></asp:DropDownList>
首页显示 <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" />
首页头条 <asp:CheckBox ID="CheckBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="标题不能为空!" />
<asp:Panel ID="Panel1" runat="server" />
首页图片 <input type="file" id="up1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="插入图片" data-dialog="updown.aspx" />
内容 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="新增" OnClick="btnAdd_Click" />
<img id="IMG1" runat="server" />
</form>
</body>
</html>
