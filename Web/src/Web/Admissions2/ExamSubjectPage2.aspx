<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnTj" runat="server" Text="提交" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
二单元科目 <asp:ListBox ID="Subject2List" runat="server" />
三单元科目 <asp:ListBox ID="Subject3List" runat="server" />
<asp:Button ID="AddSubject2Button" runat="server" Text="添加二单元科目" />
<asp:Button ID="btnDelkm2" runat="server" Text="移除二单元科目" />
<asp:Button ID="AddSubject3Button" runat="server" Text="添加三单元科目" />
<asp:Button ID="btnDelkm3" runat="server" Text="移除三单元科目" />
院系备注 <asp:TextBox ID="CollegeCodeTextBox" runat="server" />
专业备注 <asp:TextBox ID="MajorCodeTextBox" runat="server" />
已选二单元科目 <asp:ListBox ID="SelectedSubject2List" runat="server" />
已选三单元科目 <asp:ListBox ID="SelectedSubject3List" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="保存" />
<table><tr id="SubjectTableRow" runat="server"></tr></table>
一单元科目 <asp:ListBox ID="Subject1List" runat="server" />
已选一单元科目 <asp:ListBox ID="SelectedSubject1List" runat="server" />
<asp:Button ID="AddSubject1Button" runat="server" Text="添加一单元科目" />
<asp:Button ID="btnDelkm1" runat="server" Text="移除一单元科目" />
导师 <asp:ListBox ID="TutorList" runat="server" />
已选导师 <asp:ListBox ID="SelectedTutorList" runat="server" />
<asp:Button ID="btnAddds" runat="server" Text="添加导师" />
<asp:Button ID="btndel1" runat="server" Text="移除导师" />
<asp:Button ID="btnAdd" runat="server" Text="新增科目组" />
研究方向 <asp:ListBox ID="DirectionList" runat="server" />
已选研究方向 <asp:ListBox ID="SelectedDirectionList" runat="server" />
<asp:Button ID="AddDirectionButton" runat="server" Text="添加研究方向" />
<asp:Button ID="btnDelyjfx" runat="server" Text="移除研究方向" />
<asp:Label ID="GroupCodeLabel" runat="server" />
科目组 <asp:DropDownList ID="GroupDropDown" runat="server" AutoPostBack="true" />
导师及研究方向备注 <asp:TextBox ID="TutorDirectionTextBox" runat="server" />
<asp:Label ID="GroupNameLabel" runat="server" />
<asp:Button ID="DeleteGroupButton" runat="server" Text="删除科目组" />
备用文本 <asp:TextBox ID="kmid" runat="server" />
</form>
</body>
</html>
