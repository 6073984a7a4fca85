<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.DossierListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
开始编号 <asp:TextBox ID="ExamNoStart" runat="server" />
结束编号 <asp:TextBox ID="ExamNoEnd" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
调档日期 <igtxt:WebDateTimeEdit ID="DispatchDate" runat="server" />
</form>
</body>
</html>
