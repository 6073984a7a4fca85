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
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="NotRecheckedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="RecheckedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdoysh" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="TargetYearDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<input type="file" id="upFile" runat="server" />
<asp:TextBox ID="ExamineeNumberTextBox" runat="server" />
</form>
</body>
</html>
