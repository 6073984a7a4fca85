<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamineeListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
开始考生编号 <asp:TextBox ID="txtksdm" runat="server" />
结束考生编号 <asp:TextBox ID="txtjsdm" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
类别 <asp:DropDownList ID="drplb" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">复试</asp:ListItem><asp:ListItem Value="2">录取</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
