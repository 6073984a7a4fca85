<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreImportExportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导出" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
