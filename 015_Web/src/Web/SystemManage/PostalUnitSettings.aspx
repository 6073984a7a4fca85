<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.PostalUnitSettings" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入单位" />
单位文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导入分类" />
分类文件 <input type="file" id="upFile1" runat="server" />
</form>
</body>
</html>
