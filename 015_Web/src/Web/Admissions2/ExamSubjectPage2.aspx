<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnTj" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:ListBox ID="Subject2List" runat="server" />
<asp:ListBox ID="Subject3List" runat="server" />
<asp:Button ID="AddSubject2Button" runat="server" />
<asp:Button ID="btnDelkm2" runat="server" />
<asp:Button ID="AddSubject3Button" runat="server" />
<asp:Button ID="btnDelkm3" runat="server" />
<asp:TextBox ID="CollegeCodeTextBox" runat="server" />
<asp:TextBox ID="MajorCodeTextBox" runat="server" />
<asp:ListBox ID="SelectedSubject2List" runat="server" />
<asp:ListBox ID="SelectedSubject3List" runat="server" />
<asp:Button ID="btnSave" runat="server" />
<table><tr id="SubjectTableRow" runat="server"></tr></table>
<asp:ListBox ID="Subject1List" runat="server" />
<asp:ListBox ID="SelectedSubject1List" runat="server" />
<asp:Button ID="AddSubject1Button" runat="server" />
<asp:Button ID="btnDelkm1" runat="server" />
<asp:ListBox ID="TutorList" runat="server" />
<asp:ListBox ID="SelectedTutorList" runat="server" />
<asp:Button ID="btnAddds" runat="server" />
<asp:Button ID="btndel1" runat="server" />
<asp:Button ID="btnAdd" runat="server" />
<asp:ListBox ID="DirectionList" runat="server" />
<asp:ListBox ID="SelectedDirectionList" runat="server" />
<asp:Button ID="AddDirectionButton" runat="server" />
<asp:Button ID="btnDelyjfx" runat="server" />
<asp:Label ID="GroupCodeLabel" runat="server" />
<asp:DropDownList ID="GroupDropDown" runat="server" AutoPostBack="true" />
<asp:TextBox ID="TutorDirectionTextBox" runat="server" />
<asp:Label ID="GroupNameLabel" runat="server" />
<asp:Button ID="DeleteGroupButton" runat="server" />
<asp:TextBox ID="kmid" runat="server" />
</form>
</body>
</html>
