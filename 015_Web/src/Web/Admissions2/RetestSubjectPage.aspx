<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.RetestSubjectPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
