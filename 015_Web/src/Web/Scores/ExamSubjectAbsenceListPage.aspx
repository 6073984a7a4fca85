<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamSubjectAbsenceListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
考试科目 <asp:DropDownList ID="drpkskm" runat="server" />
违纪 <asp:RadioButton ID="rdwj" runat="server" />
缺考 <asp:RadioButton ID="rdqk" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
