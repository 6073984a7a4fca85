<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Instructions" runat="server" />
<asp:TextBox ID="Venue" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" />
<asp:ImageButton ID="btnprint" runat="server" />
<asp:ImageButton ID="btnclose" runat="server" />
<asp:TextBox ID="Remarks" runat="server" />
<asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:LinkButton ID="ExportAddressLink" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:CheckBox ID="SelectAllCheckBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
<asp:LinkButton ID="btnprint1" runat="server" />
<asp:TextBox ID="RetestTime" runat="server" />
</form>
</body>
</html>
