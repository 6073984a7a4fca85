<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRosterPage" %>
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
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
开始编号 <asp:TextBox ID="txtksdm" runat="server" />
结束编号 <asp:TextBox ID="txtjsdm" runat="server" />
通讯地址 <asp:CheckBox ID="Chktxdz" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
开始日期 <igtxt:WebDateTimeEdit ID="txtksrq" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="txtjsrq" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
</form>
</body>
</html>
