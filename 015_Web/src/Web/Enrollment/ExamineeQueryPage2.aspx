<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamineeQueryPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
报名号或姓名 <asp:TextBox ID="RegNumberOrNameBox" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
