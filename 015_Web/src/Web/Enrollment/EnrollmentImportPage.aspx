<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.EnrollmentImportPage" %>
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
年度 <asp:DropDownList ID="YearList" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
</form>
</body>
</html>
