<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.CandidateExportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="FacultyList" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
考生类别 <asp:DropDownList ID="TypeList" runat="server"><asp:ListItem Value="1">全部</asp:ListItem><asp:ListItem Value="2">上线及免试</asp:ListItem></asp:DropDownList>
考生编号或姓名 <asp:TextBox ID="CandidateSearchBox" runat="server" />
同等学力 <asp:RadioButton ID="OptionTwoRadio" runat="server" AutoPostBack="true" />
全部 <asp:RadioButton ID="OptionOneRadio" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="ScoreExportLink" runat="server" Text="导出成绩" />
</form>
</body>
</html>
