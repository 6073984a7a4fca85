<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.SubjectImportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
数据文件 <input type="file" id="upFile" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
院系 <asp:CheckBox ID="chkyx" runat="server" />
专业 <asp:CheckBox ID="chkzy" runat="server" />
研究方向 <asp:CheckBox ID="chkyjfx" runat="server" />
考试科目 <asp:CheckBox ID="chkkskm" runat="server" />
专业研究方向 <asp:CheckBox ID="chkzyyjfx" runat="server" />
科目对照 <asp:CheckBox ID="chkkmkm" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" />
专业研究方向数据文件 <input type="file" id="upFile1" runat="server" />
</form>
</body>
</html>
