<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_yjfx" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<table><tr id="HtmlTr" runat="server"></tr></table>
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
</form>
</body>
</html>
