<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
注意事项 <asp:TextBox ID="NoticeItemsBox" runat="server" />
复试地点 <asp:TextBox ID="VenueBox" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="FacultyDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnprint" runat="server" AlternateText="打印通知" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:LinkButton ID="ExportAddressLink" runat="server" Text="导出地址" />
考试方式 <asp:DropDownList ID="ExamModeDropDown" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="btnprint1" runat="server" Text="打印标签" />
复试时间 <asp:TextBox ID="RetestTimeBox" runat="server" />
</form>
</body>
</html>
