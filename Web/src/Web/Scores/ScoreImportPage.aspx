<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="转入" />
</form>
</body>
</html>
