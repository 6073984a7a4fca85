<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.abmddyhzb_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
报名点 <asp:DropDownList ID="drpbmd" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
