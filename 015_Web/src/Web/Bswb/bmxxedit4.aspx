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
<asp:TextBox ID="txtcbcg" runat="server" />
<asp:TextBox ID="txtzbqk" runat="server" />
<asp:TextBox ID="txtggfx" runat="server" />
<asp:TextBox ID="txtzwwy" runat="server" />
<asp:TextBox ID="txtbrzdwt" runat="server" />
<asp:TextBox ID="txtzyshgxzdwt" runat="server" />
<asp:TextBox ID="txtjsxmjzc" runat="server" />
<asp:TextBox ID="txtjttxc" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="btnsave" runat="server" Text="保存" />
<asp:TextBox ID="txtbrzyjjly" runat="server" />
<asp:Image ID="imgPhoto" runat="server" />
<input type="file" id="file1" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="上传照片" />
<asp:TextBox ID="txtbslwtm" runat="server" />
<asp:TextBox ID="txtsslwtm" runat="server" />
<asp:TextBox ID="txtwysp" runat="server" />
<asp:TextBox ID="txtkszs" runat="server" />
<igtxt:WebDateTimeEdit ID="txtdbrq" runat="server" />
</form>
</body>
</html>
