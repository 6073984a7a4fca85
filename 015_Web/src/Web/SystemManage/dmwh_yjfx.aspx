<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_yjfx" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<table><tr id="HtmlTr" runat="server"></tr></table>
<asp:LinkButton ID="btntj" runat="server" />
</form>
</body>
</html>
