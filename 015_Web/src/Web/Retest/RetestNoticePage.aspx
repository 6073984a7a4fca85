<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="NoticeItemsBox" runat="server" />
<asp:TextBox ID="VenueBox" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="FacultyDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnprint" runat="server" AlternateText="打印通知" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:LinkButton ID="ExportAddressLink" runat="server" Text="导出地址" />
<asp:DropDownList ID="ExamModeDropDown" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:CheckBox ID="chkSel" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="btnprint1" runat="server" Text="打印标签" />
<asp:TextBox ID="RetestTimeBox" runat="server" />
</form>
</body>
</html>
