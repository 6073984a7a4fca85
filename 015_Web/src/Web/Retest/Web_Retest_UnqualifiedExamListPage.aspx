<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.UnqualifiedExamListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
考生编号或姓名 <asp:TextBox ID="SearchTextBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
合格 <asp:RadioButton ID="QualifiedRadio" runat="server" AutoPostBack="true" />
不合格 <asp:RadioButton ID="rdowhg" runat="server" AutoPostBack="true" />
<asp:Button ID="Button1" runat="server" Text="标记不合格" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
