<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.StudentDataImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
数据文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<input type="image" id="Image3" runat="server" alt="查询" />
年度 <asp:DropDownList ID="ImportYearDropDown" runat="server" />
导入年度 <asp:TextBox ID="ImportYearTextBox" runat="server" />
</form>
</body>
</html>
