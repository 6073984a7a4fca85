<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.damdsc_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamineeIdTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="DispatchYearDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="EnrollCategoryDropDown" runat="server" />
确定调档 <asp:RadioButton ID="ConfirmedRadio" runat="server" AutoPostBack="true" />
不需调档 <asp:RadioButton ID="UnconfirmedRadio" runat="server" AutoPostBack="true" />
录取类别 <asp:CheckBoxList ID="EnrollCategoryList" runat="server" />
<input type="image" id="Image1" runat="server" alt="生成调档名单" />
<asp:Button ID="Button1" runat="server" Text="追加" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
