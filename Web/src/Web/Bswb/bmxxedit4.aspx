<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit4" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblmsg" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<asp:Button ID="Button1" runat="server" Text="提交" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab2" runat="server"></table>
<table id="tab1" runat="server"></table>
出版成果 <asp:TextBox ID="txtcbcg" runat="server" />
准备情况 <asp:TextBox ID="txtzbqk" runat="server" />
攻读方向 <asp:TextBox ID="txtggfx" runat="server" />
掌握外语 <asp:TextBox ID="txtzwwy" runat="server" />
本人重大问题 <asp:TextBox ID="txtbrzdwt" runat="server" />
主要社会关系重大问题 <asp:TextBox ID="txtzyshgxzdwt" runat="server" />
技术职务及职称 <asp:TextBox ID="txtjsxmjzc" runat="server" />
家庭通讯处 <asp:TextBox ID="txtjttxc" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="btnsave" runat="server" Text="保存" />
本人主要经济来源 <asp:TextBox ID="txtbrzyjjly" runat="server" />
<asp:Image ID="imgPhoto" runat="server" />
上传文件 <input type="file" id="file1" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="上传照片" />
博士论文题目 <asp:TextBox ID="txtbslwtm" runat="server" />
硕士论文题目 <asp:TextBox ID="txtsslwtm" runat="server" />
外语水平 <asp:TextBox ID="txtwysp" runat="server" />
考生自述 <asp:TextBox ID="txtkszs" runat="server" />
答辩日期 <igtxt:WebDateTimeEdit ID="txtdbrq" runat="server" />
</form>
</body>
</html>
