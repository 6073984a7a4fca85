<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.QualificationReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="ResultCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamineeNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
未复核 <asp:RadioButton ID="NotRecheckedRadio" runat="server" AutoPostBack="true" />
复核通过 <asp:RadioButton ID="RecheckedRadio" runat="server" AutoPostBack="true" />
已退回 <asp:RadioButton ID="rdoysh" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
转入年度 <asp:DropDownList ID="TargetYearDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberTextBox" runat="server" />
</form>
</body>
</html>
