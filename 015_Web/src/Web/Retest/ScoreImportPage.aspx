<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
</form>
</body>
</html>
