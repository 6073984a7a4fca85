<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
注意事项 <asp:TextBox ID="Instructions" runat="server" />
复试地点 <asp:TextBox ID="Venue" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnprint" runat="server" AlternateText="打印通知" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
备注 <asp:TextBox ID="Remarks" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:LinkButton ID="ExportAddressLink" runat="server" Text="导出地址" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <asp:CheckBox ID="SelectAllCheckBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="btnprint1" runat="server" Text="打印标签" />
复试时间 <asp:TextBox ID="RetestTime" runat="server" />
</form>
</body>
</html>
