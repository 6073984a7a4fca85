<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
</form>
</body>
</html>
