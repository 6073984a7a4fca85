<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.CandidateListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="ddlMajor" runat="server" />
<asp:DropDownList ID="ddlCollege" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtSearch" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ddlExamType" runat="server" />
<asp:CheckBox ID="chkSel" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
