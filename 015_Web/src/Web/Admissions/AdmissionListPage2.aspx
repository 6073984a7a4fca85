<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ExamTypeList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="QueryModeList" runat="server" />
<asp:ImageButton ID="Ibselect" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:DropDownList ID="GroupList" runat="server" AutoPostBack="true" />
<asp:Label ID="GroupSummaryLabel" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="Dropdownlist1" runat="server" />
<asp:DropDownList ID="Dropdownlist2" runat="server" />
<asp:DropDownList ID="Dropdownlist3" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="Dropdownlist4" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="GroupLabel" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:CheckBox ID="RankedOnlyCheckBox" runat="server" AutoPostBack="true" />
<asp:Label ID="AddCandidateLabel" runat="server" />
<asp:TextBox ID="AddCandidateNumberBox" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="CheckBox1" runat="server" />
<asp:CheckBox ID="SubmittedOnlyCheckBox" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton2" runat="server" />
<asp:Label ID="Label4" runat="server" />
</form>
</body>
</html>
