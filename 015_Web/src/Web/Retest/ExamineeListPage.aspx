<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamineeListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
同等学力 <asp:RadioButton ID="FilterTwoRadio" runat="server" AutoPostBack="true" />
全部 <asp:RadioButton ID="FilterOneRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
