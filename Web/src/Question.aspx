<%@ Page Language="C#" AutoEventWireup="true" Inherits="Question" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title>
<script type="text/javascript">
// The chosen answers go to txtChoose as "$item&answer&answer$item&answer...".
function choose() {
    var s = '';
    for (var item = 1; item <= 2; item++) {
        var boxes = document.getElementsByName('q' + item), a = '';
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) a += '&' + boxes[i].value;
        if (a) s += '$' + item + a;
    }
    document.getElementById('txtChoose').value = s;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<p>1. 您是怎样知道本站的？ <input type="checkbox" name="q1" value="1" />朋友介绍 <input type="checkbox" name="q1" value="2" />搜索引擎 <input type="checkbox" name="q1" value="3" />网站链接 <input type="checkbox" name="q1" value="4" />其他</p>
<p>2. 您最喜欢本站的哪些栏目？ <input type="checkbox" name="q2" value="1" />美女相册 <input type="checkbox" name="q2" value="2" />美女PK <input type="checkbox" name="q2" value="3" />人气排行 <input type="checkbox" name="q2" value="4" />图片游戏</p>
<p>姓名 <input type="text" id="txtName" runat="server" /></p>
<p>性别 <asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
年龄 <asp:DropDownList ID="ddlAge" runat="server"><asp:ListItem Value="1">18岁以下</asp:ListItem><asp:ListItem Value="2">18-25岁</asp:ListItem><asp:ListItem Value="3">26-35岁</asp:ListItem><asp:ListItem Value="4">36岁以上</asp:ListItem></asp:DropDownList>
学历 <asp:DropDownList ID="ddlEdu" runat="server"><asp:ListItem Value="1">高中及以下</asp:ListItem><asp:ListItem Value="2">大专</asp:ListItem><asp:ListItem Value="3">本科</asp:ListItem><asp:ListItem Value="4">硕士及以上</asp:ListItem></asp:DropDownList>
月收入 <asp:DropDownList ID="ddlSalary" runat="server"><asp:ListItem Value="1">2000元以下</asp:ListItem><asp:ListItem Value="2">2000-5000元</asp:ListItem><asp:ListItem Value="3">5000元以上</asp:ListItem></asp:DropDownList></p>
<p>电话 <input type="text" id="txtTel" runat="server" /> 地址 <input type="text" id="txtAddress" runat="server" /></p>
<p>建议 <textarea id="txtQC" runat="server"></textarea></p>
<asp:TextBox ID="txtChoose" runat="server" style="display:none" />
<asp:Button ID="btnRun" runat="server" Text="提交" OnClientClick="choose();" OnClick="btnRun_Click" />
</form>
</body>
</html>
