<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
数据文件 <input type="file" id="upFile" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<input type="image" id="Image2" runat="server" alt="刷新" />
</form>
</body>
</html>
