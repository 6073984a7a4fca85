<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.DispatchNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
开始编号 <asp:TextBox ID="ExamNoStartBox" runat="server" />
结束编号 <asp:TextBox ID="ExamNoEndBox" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
调档日期 <igtxt:WebDateTimeEdit ID="DispatchDateBox" runat="server" />
</form>
</body>
</html>
