<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegCode" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title>
<script type="text/javascript">
var regCode = { regCodeResult: function () { document.getElementById('result').style.display = 'block'; } };
</script>
</head>
<body>
<form runat="server">
<p><img src="DownPicView.aspx" /> <a href="DownPic.aspx">下载验证图片</a></p>
<p>Email <input type="text" id="txtEmail" runat="server" /></p>
<p>职业 <asp:DropDownList ID="ddlJob" runat="server">
<asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem>大学生</asp:ListItem><asp:ListItem>研究生</asp:ListItem><asp:ListItem>白领</asp:ListItem><asp:ListItem>教师</asp:ListItem><asp:ListItem>护士</asp:ListItem><asp:ListItem>空姐</asp:ListItem><asp:ListItem>销售</asp:ListItem><asp:ListItem>模特</asp:ListItem><asp:ListItem>演员</asp:ListItem><asp:ListItem>歌手</asp:ListItem><asp:ListItem>舞蹈</asp:ListItem><asp:ListItem>自由职业</asp:ListItem><asp:ListItem>其他</asp:ListItem>
</asp:DropDownList></p>
<p>网址 (站点,用户,网址$...) <asp:TextBox ID="txtSWeb" runat="server" /></p>
<asp:Button ID="btnGoTo" runat="server" Text="提交" OnClick="btnGoTo_Click" />
<p id="result" style="display:none">申请已提交</p>
</form>
<%= testview %>
</body>
</html>
