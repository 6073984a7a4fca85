<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.DispatchNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:TextBox ID="ExamNoStartBox" runat="server" />
<asp:TextBox ID="ExamNoEndBox" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<igtxt:WebDateTimeEdit ID="DispatchDateBox" runat="server" />
</form>
</body>
</html>
