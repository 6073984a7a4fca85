<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.SubjectImportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<input type="file" id="upFile" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<asp:CheckBox ID="chkyx" runat="server" />
<asp:CheckBox ID="chkzy" runat="server" />
<asp:CheckBox ID="chkyjfx" runat="server" />
<asp:CheckBox ID="chkkskm" runat="server" />
<asp:CheckBox ID="chkzyyjfx" runat="server" />
<asp:CheckBox ID="chkkmkm" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" />
<input type="file" id="upFile1" runat="server" />
</form>
</body>
</html>
