<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionManagementPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Ibselect" runat="server" />
<asp:Label ID="ExamineeNoLabel" runat="server" />
<asp:TextBox ID="ExamineeNoTextBox" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="QueryTypeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="SubmitLinkButton" runat="server" />
<asp:DropDownList ID="ScholarshipDropDown" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
