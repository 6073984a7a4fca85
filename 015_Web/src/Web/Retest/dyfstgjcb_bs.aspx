<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PhysicalExamPrintPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="ddlMajor" runat="server" />
院系 <asp:DropDownList ID="ddlCollege" runat="server" AutoPostBack="true" />
考生编号或姓名 <asp:TextBox ID="txtExamineeNameOrNo" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ddlExamType" runat="server" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
打印无效考生 <asp:CheckBox ID="chkse1l" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
