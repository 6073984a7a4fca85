<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.AddGoods" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
类别 <asp:DropDownList ID="DropDownList1" runat="server" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" AutoPostBack="true" />
子类别 <asp:DropDownList ID="DropDownList2" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="刷新" />
商品名称 <asp:TextBox ID="TextBox1" runat="server" />
推荐 <asp:CheckBox ID="CheckBox1" runat="server" />
价格 <asp:TextBox ID="Textbox2" runat="server" />
优惠价格 <asp:TextBox ID="TextBox3" runat="server" />
商品图片 <input type="file" id="upFile" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
商品描述 <asp:TextBox ID="Textbox4" runat="server" />
<asp:Button ID="Button2" runat="server" Text="新增" OnClick="Button2_Click" />
</form>
</body>
</html>
