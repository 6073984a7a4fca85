<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GraduateListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="ExamNumberFromBox" runat="server" />
结束编号 <asp:TextBox ID="ExamNumberToBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeList" runat="server" />
调档日期 <igtxt:WebDateTimeEdit ID="ReceiptDateEdit" runat="server" />
</form>
</body>
</html>
