<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.RetestRosterPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BsTotalBox" runat="server" />
笔试系数 <asp:TextBox ID="BsCountBox" runat="server" />
面试总分 <asp:TextBox ID="MsTotalBox" runat="server" />
面试系数 <asp:TextBox ID="MsCountBox" runat="server" />
折算分数 <asp:TextBox ID="AdmissionMethodBox" runat="server" />
修改口语总分 <asp:TextBox ID="KyTotalBox" runat="server" />
修改口语系数 <asp:TextBox ID="KyCountBox" runat="server" />
口语总分 <asp:TextBox ID="KyScoreBox" runat="server" />
口语系数 <asp:TextBox ID="KyStudentBox" runat="server" />
修改听力系数 <asp:TextBox ID="TlCountBox" runat="server" />
修改备注 <asp:TextBox ID="BzTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TlStudentBox" runat="server" />
备注 <asp:TextBox ID="BzBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TlTotalBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
按成绩排序 <asp:RadioButton ID="SortByScoreRadio" runat="server" GroupName="px" AutoPostBack="true" />
全部 <asp:RadioButton ID="ShowSpecialRadio" runat="server" GroupName="lx" AutoPostBack="true" />
同等学力 <asp:RadioButton ID="ResearchFilterRadio" runat="server" GroupName="lx" AutoPostBack="true" />
备用选项 <asp:CheckBox ID="ConfirmCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" AutoPostBack="true" />
按专业排序 <asp:RadioButton ID="ShowAllRadio" runat="server" GroupName="px" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamineeIdBox" runat="server" />
</form>
</body>
</html>
