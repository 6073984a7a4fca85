<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ExamPhotoExportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordTotalLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="导出照片" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
已导出 <asp:RadioButton ID="CollectedRadio" runat="server" GroupName="dczt" AutoPostBack="true" />
未导出 <asp:RadioButton ID="UncollectedRadio" runat="server" GroupName="dczt" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
