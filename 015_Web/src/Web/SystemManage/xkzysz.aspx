<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.MajorSettingPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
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
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
门类 <asp:DropDownList ID="CategoryList" runat="server" AutoPostBack="true" />
一级学科 <asp:DropDownList ID="DisciplineList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
</form>
</body>
</html>
