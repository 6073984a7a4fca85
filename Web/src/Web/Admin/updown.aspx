<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.updown" %>
<html>
<head><title></title></head>
<body>
<form id="subFrame" runat="server">
<script type="text/javascript">document.getElementById('subFrame').name = 'subFrame'; // the code's script reads document.subFrame</script>
图片 <input type="file" id="upFile" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
<asp:Image ID="Image1" runat="server" />
<asp:Button ID="Button2" runat="server" Text="确定" OnClick="Button2_Click" />
<asp:Button ID="Button3" runat="server" Text="取消" OnClick="Button3_Click" />
图片地址 <asp:TextBox ID="TextBox1" runat="server" />
</form>
</body>
</html>
