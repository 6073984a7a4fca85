<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.PostalUnitAddressPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
